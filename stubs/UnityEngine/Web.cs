// Stand-in for Unity's WWW and UnityEngine.Networking.UnityWebRequest: real HTTP through HttpClient
// on a background task, which only fills the request and flips its done flags; coroutines yield
// on them until the request ends. A failure gives Unity's error strings.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine.Networking;

namespace UnityEngine
{
    /// <summary>
    /// WWW starts a GET as soon as it is built and reads every result through its UnityWebRequest,
    /// which reports nothing until isDone. The request's Run task fills in the headers, code, body
    /// and error, then sets finished and completes the async operation.
    /// </summary>
    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly UnityWebRequest request;

        public WWW(string url)
        {
            request = UnityWebRequest.Get(url);
            request.SendWebRequest();
        }

        public override bool keepWaiting
        {
            get { return !request.isDone; }
        }

        public bool isDone
        {
            get { return request.isDone; }
        }

        /// <summary>Null while running and on success; "404 Not Found" style for HTTP errors.</summary>
        public string error
        {
            get
            {
                if (!request.isDone) return null;
                if (request.isNetworkError) return request.error;
                if (request.responseCode >= 400) return request.responseCode + " " + request.reasonPhrase;
                return null;
            }
        }

        public string text
        {
            get { return request.isDone && !request.isNetworkError ? request.downloadHandler.text : ""; }
        }

        public byte[] bytes
        {
            get { return request.isDone && !request.isNetworkError ? request.downloadHandler.data : new byte[0]; }
        }

        public void Dispose()
        {
            request.Dispose();
        }
    }
}

namespace UnityEngine.Networking
{
    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; internal set; }
    }

    public class DownloadHandler
    {
        internal byte[] bytes;

        public byte[] data
        {
            get { return bytes ?? new byte[0]; }
        }

        public string text
        {
            get { return bytes == null ? "" : Encoding.UTF8.GetString(bytes); }
        }
    }

    public class UnityWebRequest : IDisposable
    {
        /// <summary>
        /// Every request here gives up after 30 s, whereas Unity's UnityWebRequest has no timeout
        /// unless its timeout is set.
        /// </summary>
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        public string url;
        public string method;
        public DownloadHandler downloadHandler;
        UnityWebRequestAsyncOperation operation;
        // Written by the background task before it sets finished.
        Dictionary<string, string> headers;
        long code;
        string errorText;
        internal string reasonPhrase;
        bool networkError;
        bool finished;

        public UnityWebRequest(string url, string method)
        {
            this.url = url;
            this.method = method;
        }

        public static UnityWebRequest Get(string uri)
        {
            return new UnityWebRequest(uri, "GET") { downloadHandler = new DownloadHandler() };
        }

        public bool isDone
        {
            get { return Volatile.Read(ref finished); }
        }

        public string error
        {
            get { return isDone ? errorText : null; }
        }

        public bool isNetworkError
        {
            get { return isDone && networkError; }
        }

        public long responseCode
        {
            get { return isDone ? code : 0; }
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            if (operation != null) throw new InvalidOperationException("UnityWebRequest has already been sent; its original request cannot be sent again");
            operation = new UnityWebRequestAsyncOperation { webRequest = this };
            Task.Run(Run);
            return operation;
        }

        public UnityWebRequestAsyncOperation Send()
        {
            return SendWebRequest();
        }

        /// <summary>The response header of that name (any case), null when there is none.</summary>
        public string GetResponseHeader(string name)
        {
            string value;
            return isDone && headers != null && headers.TryGetValue(name, out value) ? value : null;
        }

        /// <summary>
        /// Unity frees the request's native resources here, but this stub releases nothing.
        /// </summary>
        public void Dispose()
        {
        }

        async Task Run()
        {
            try
            {
                using (HttpRequestMessage message = new HttpRequestMessage(new HttpMethod(method), url))
                using (HttpResponseMessage response = await client.SendAsync(message).ConfigureAwait(false))
                {
                    byte[] body = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    Dictionary<string, string> all = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    foreach (var h in response.Headers) all[h.Key] = string.Join(", ", h.Value);
                    foreach (var h in response.Content.Headers) all[h.Key] = string.Join(", ", h.Value);
                    headers = all;
                    code = (long)response.StatusCode;
                    reasonPhrase = response.ReasonPhrase;
                    if (downloadHandler != null) downloadHandler.bytes = body;
                    if (code >= 400) errorText = "HTTP/1.1 " + code + " " + reasonPhrase;
                }
            }
            catch (Exception e)
            {
                networkError = true;
                errorText = ErrorText(e);
            }
            Volatile.Write(ref finished, true);
            operation.progressValue = 1f;
            operation.done = true;
        }

        static string ErrorText(Exception e)
        {
            if (e is OperationCanceledException) return "Request timeout";
            if (e is UriFormatException || e is InvalidOperationException || e is ArgumentException) return "Malformed URL";
            if (e is HttpRequestException h)
            {
                if (h.HttpRequestError == HttpRequestError.NameResolutionError) return "Cannot resolve destination host";
                if (h.HttpRequestError == HttpRequestError.SecureConnectionError) return "Unable to complete SSL connection";
                return "Cannot connect to destination host";
            }
            return e.Message;
        }
    }
}

using Facebook.Unity;
using UnityEngine;

public class getimagebyurl : Singleton<getimagebyurl>
{
    const int SIZE = 128;

    /// <summary>
    /// The Facebook profile picture of the id. The texture comes back at once, blank, and the
    /// picture is copied into it when the Graph request answers.
    /// </summary>
    public Texture2D getimageid(string id)
    {
        Texture2D texture = new Texture2D(SIZE, SIZE);
        FB.API("/" + id + "/picture?width=" + SIZE + "&height=" + SIZE, HttpMethod.GET, delegate (IGraphResult result)
        {
            if (string.IsNullOrEmpty(result.Error) && result.Texture != null)
            {
                texture.SetPixels(result.Texture.GetPixels(0, 0, SIZE, SIZE));
                texture.Apply();
            }
        });
        return texture;
    }
}

// Stand-in for the Firebase SDK's Firebase.FirebaseApp and DependencyStatus: the dependency checks
// succeed, and the app keeps the database URL that Firebase.Unity.Editor sets.
using System.Threading.Tasks;
using UnityEngine;

namespace Firebase
{
    public enum DependencyStatus
    {
        Available,
        UnavailableOther
    }

    public class FirebaseApp
    {
        static FirebaseApp defaultInstance;

        internal string databaseUrl;

        FirebaseApp()
        {
        }

        public static FirebaseApp DefaultInstance
        {
            get
            {
                if (defaultInstance == null) defaultInstance = new FirebaseApp();
                return defaultInstance;
            }
        }

        /// <summary>Everything Firebase needs is here: always Available.</summary>
        public static DependencyStatus CheckDependencies()
        {
            return DependencyStatus.Available;
        }

        /// <summary>Already completed, so a ContinueWith runs on the main loop.</summary>
        public static Task<DependencyStatus> CheckDependenciesAsync()
        {
            return Task.FromResult(CheckDependencies());
        }

        /// <summary>Nothing to fix: already completed.</summary>
        public static Task FixDependenciesAsync()
        {
            return Task.CompletedTask;
        }
    }
}

namespace Firebase.Unity.Editor
{
    public static class FirebaseEditorExtensions
    {
        /// <summary>The URL only names the local store (see FirebaseDatabase).</summary>
        public static void SetEditorDatabaseUrl(this FirebaseApp app, string url)
        {
            app.databaseUrl = url;
            Debug.Log("Firebase: database URL " + url);
        }
    }
}

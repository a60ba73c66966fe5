/*
 * Unity component that stores itself in a static field on Awake and keeps a logging flag passed to
 * Init. IsMobilePlatform reports true only on iPhone or Android players, so the editor and desktop
 * builds get false. The static LogEvent overloads take a GameEvent with either no value, a string
 * or a float.
 */
using Firebase;
using Firebase.Analytics;
using UnityEngine;
public class FiBAnalytic: MonoBehaviour {
	private string mAnalyticUserId;
	private bool enableLog;
	private static FiBAnalytic mInstance = null;
	private void Awake(){
		mInstance = this;
	}

	//Singleton
	public static FiBAnalytic Instance{
		get{
			return null;
		}
	}
	public static bool IsMobilePlatform {
        get {
            return (Application.platform == RuntimePlatform.IPhonePlayer) ||
                   (Application.platform == RuntimePlatform.Android);
        }
    }
	void Start () {
		
	}

	public void Init(bool enableLog){
		this.enableLog = enableLog;
	}

	 void InitializeFirebase() {
      }

    public static void LogEvent(GameEvent name)
    {
    }
    public static void LogEvent(GameEvent name, string value)
    {
    }
    public static void LogEvent(GameEvent name, float value)
    {
    }
}

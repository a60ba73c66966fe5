using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using Facebook.Unity;

/// <summary>
/// Status 0 means no event, 1 counts down to the start, 2 means the event is running, 3 is the
/// period after it ends; seconds counts down the current phase.
/// </summary>
public class TimeEvent : Singleton<TimeEvent> {

    public static System.DateTime UtcNow;
    public static int seconds = 0;
    public static System.DateTime TimeStartEvent;
    public int TimeofEvent;
    public int TimeRemaning;
	public static int status = 0;/*0: chưa bắt đầu 1: start2: chưa end 3: đã end*/
    public float time;
    public void OnAwake()
    {
        StartCoroutine(GetInternetTime());
    }

    void Update()
    {
		// Ticks once per accumulated second; the leftover fraction is dropped, so it drifts
		// slightly slow.
		if (status != 0) {
			TimeRemaning = seconds;
			time += Time.deltaTime;
			if (time >= 1) {
				seconds--;
				time = 0;
			}
			if (seconds < 0) {
				if (status == 1) {
					status = 2;
					// Nine days in seconds, matching GetInternetTime for status 2.
					seconds = 9 * 24 * 60 * 60;
				} else if (status == 2) {
					status = 3;
					seconds = 2880 * 60;
				}
			}
		}

    }
   
    // Used to set all the months with numbers.
    public int setMonth(string month)
    {
        switch (month)
        {
            case "Jan":
                return 1;
            case "Feb":
                return 2;
            case "Mar":
                return 3;
            case "Apr":
                return 4;
            case "May":
                return 5;
            case "Jun":
                return 6;
            case "Jul":
                return 7;
            case "Aug":
                return 8;
            case "Sep":
                return 9;
            case "Oct":
                return 10;
            case "Nov":
                return 11;
            case "Dec":
                return 12;
        }
        // Unknown month names give October instead of failing.
        return 10;
    }

    // Gets the internet time from a HTTPS request done to Google's servers.
    public IEnumerator GetInternetTime()
    {
        // The "TimeServer" setting points the request at another web server (one on this machine).
        var myHttpWebRequest = UnityWebRequest.Get(PlayerPrefs.GetString("TimeServer", "https://www.google.com"));   //Creates a request to the website
        yield return myHttpWebRequest.Send();               //allows the application to wait for the site to return a valid request

        string netTime = myHttpWebRequest.GetResponseHeader("date");        //Finds the date on the webpage
        if (netTime != null)
        {
            /*The following code is parsing the values from the webpage
             * the string that is read from the webpage looks like this:
             * Wed, 05 Jun 2013 15:13:54 GMT
             */
            int day;
            // The offsets assume the fixed RFC 1123 header layout; failed parses leave zero, which
            // makes the DateTime constructor throw.
            int.TryParse(netTime.Substring(5, 2), out day);
            int month = setMonth(netTime.Substring(8, 3));
            int year;
            int.TryParse(netTime.Substring(12, 4), out year);
            int hour;
            int.TryParse(netTime.Substring(17, 2), out hour);
            int minute;
            int.TryParse(netTime.Substring(20, 2), out minute);
            //Setting the date to UTC time
            System.DateTime UtcDate = new System.DateTime(year, month, day, hour, minute, 0);
            UtcNow = UtcDate;
            UtcDate = UtcNow.AddDays(-5);
            // Minutes from event start: negative before it starts, 0 to 12959 during its nine
            // days, then up to 15840 for two more days.
            double t = (UtcNow - TimeStartEvent).TotalMinutes;
            int time = TimeRemaning = System.Convert.ToInt32(t);

			//sự kiện kết thúc
			if (time <= -1440 ||time > 15840 ) {
				status = 0;
				PlayerPrefs.SetInt ("LevelEventD",1);
			}
			//thời gian trước sự kiện 
			else if (time >=-1440 && time < 0) {
				status = 1;
				// Example: 30 minutes before the start gives 1800 seconds.
				seconds = (-time) * 60;
				PlayerPrefs.SetInt ("CheckEvent", 1);
			} 
			//thời gian sự kiện
			else if (time >= 0 && time < (9 * 24*60)) {
				status = 2;
				seconds = (9 * 24 * 60 - time) * 60;
				FirebaseManager.Instance.GetTopEvent ();
			}
			else if (time >= (9 * 24 *60) && time <= 15840) {
				status = 3;
				// Example: time 13000 gives (2880 - 13000 + 12960) * 60 = 2840 * 60 seconds left.
				seconds = (2880 - time + 9 * 24 * 60) * 60;
				FirebaseManager.Instance.GetTopEvent ();
				if (FB.IsLoggedIn) {
					// The gift check runs only when "CheckEvent" was never set, meaning this
					// device did not see the pre-event window.
					int i = PlayerPrefs.GetInt ("CheckEvent");
					if (i == 0) {
						FirebaseManager.Instance.CheckGiveGift (delegate (bool callnack) {
							if (callnack) {
								
							}
						});
					}
				}
			}
        }
		 
		 
    }
	static Dictionary<string, int> MonthDictionary;
}

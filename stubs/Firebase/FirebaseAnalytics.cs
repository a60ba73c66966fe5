// Stand-in for the Firebase SDK's Firebase.Analytics: each event is logged to standard error with
// Debug.Log and kept in FirebaseAnalytics.LoggedEvents.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

namespace Firebase.Analytics
{
    public class Parameter
    {
        public string Name { get; private set; }
        public object Value { get; private set; }

        public Parameter(string parameterName, string parameterValue)
        {
            Name = parameterName;
            Value = parameterValue;
        }

        public Parameter(string parameterName, long parameterValue)
        {
            Name = parameterName;
            Value = parameterValue;
        }

        public override string ToString()
        {
            return Name + "=" + System.Convert.ToString(Value, CultureInfo.InvariantCulture);
        }
    }

    /// <summary>One event as the game logged it.</summary>
    public class LoggedEvent
    {
        public string Name { get; private set; }
        public Parameter[] Parameters { get; private set; }

        public LoggedEvent(string name, Parameter[] parameters)
        {
            Name = name;
            Parameters = parameters;
        }

        public override string ToString()
        {
            return Name + "(" + string.Join(", ", Parameters.Select(p => p.ToString())) + ")";
        }
    }

    public static class FirebaseAnalytics
    {
        /// <summary>Every event logged since the start, oldest first.</summary>
        public static readonly List<LoggedEvent> LoggedEvents = new List<LoggedEvent>();

        public static void LogEvent(string name)
        {
            LogEvent(name, new Parameter[0]);
        }

        public static void LogEvent(string name, string parameterName, string parameterValue)
        {
            LogEvent(name, new Parameter(parameterName, parameterValue));
        }

        public static void LogEvent(string name, string parameterName, long parameterValue)
        {
            LogEvent(name, new Parameter(parameterName, parameterValue));
        }

        /// <summary>
        /// Every call is recorded just as it was given, with no check on the event name or its
        /// parameters. Firebase Analytics, in contrast, does not log an event whose name is too
        /// long, uses a reserved prefix, or has characters other than letters, digits and
        /// underscores.
        /// </summary>
        public static void LogEvent(string name, params Parameter[] parameters)
        {
            LoggedEvent e = new LoggedEvent(name, parameters);
            LoggedEvents.Add(e);
            Debug.Log("Firebase Analytics: " + e);
        }
    }
}

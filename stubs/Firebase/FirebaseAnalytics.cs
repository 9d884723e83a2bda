// Stand-in for Firebase Analytics: logs each event instead of sending it.
using UnityEngine;

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public static void LogEvent(string name)
        {
            Debug.Log("Analytics event: " + name);
        }

        public static void LogEvent(string name, string parameterName, string parameterValue)
        {
            Debug.Log("Analytics event: " + name + " " + parameterName + "=" + parameterValue);
        }
    }
}

/*
 * Sends named events to Firebase Analytics, either bare or with one string parameter.
 */
using Firebase.Analytics;

public class AnalyticsHelper
{
    public static void LogEvent(string name)
    {
        FirebaseAnalytics.LogEvent(name);
    }

    public static void LogEvent(string name, string parameterName, string parameterValue)
    {
        FirebaseAnalytics.LogEvent(name, parameterName, parameterValue);
    }
}

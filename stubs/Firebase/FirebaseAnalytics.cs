// Stand-in for Firebase Analytics (Firebase.Analytics): LogEvent prints the event.
namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public static void LogEvent(string name)
        {
            System.Console.WriteLine("[Firebase] event " + name);
        }
    }
}

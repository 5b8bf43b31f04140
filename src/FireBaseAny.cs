using Firebase.Analytics;

/// <summary>
/// Plain class used through SInstance. Sends the game's analytics events.
/// </summary>
public class FireBaseAny
{
    private static FireBaseAny sInstance = new FireBaseAny();

    public static FireBaseAny SInstance()
    {
        return sInstance;
    }

    public void AnyalicsAppOpen()
    {
        FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventAppOpen);
    }
}

// Stand-in for the Audience Network ads SDK: starting the SDK; it only remembers that it started.
namespace AudienceNetwork
{
    public static class AudienceNetworkAds
    {
        static bool initialized;

        public static bool IsInitialized()
        {
            return initialized;
        }

        public static void Initialize()
        {
            initialized = true;
        }
    }
}

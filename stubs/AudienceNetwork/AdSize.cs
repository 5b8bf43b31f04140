// Stand-in for the Audience Network ads SDK: banner sizes.
namespace AudienceNetwork
{
    public enum AdSize
    {
        BANNER_HEIGHT_50
    }
}

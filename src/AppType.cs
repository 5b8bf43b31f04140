/// <summary>
/// The edition: free shows ads, paid (the pro product bought) does not.
/// </summary>
public enum AppType
{
    free,
    paid
}

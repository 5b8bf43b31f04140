/// <summary>
/// Whether play goes through the online room. OffLine comes first, so it is the default.
/// </summary>
public enum OnLineMode
{
    OffLine,
    OnLine
}

/// <summary>
/// A square index with a line index or a count of lines, as LineControllerChecker2 keeps them per
/// square.
/// </summary>
public struct SlidesInfo
{
    public int sqrIndex;
    public int slideIndex;
    public bool isSlideIndexNotAccessable;
}

/// <summary>
/// One entry per square in LineControllerChecker2.allowableSlidesLocation. Nothing is stored in
/// it yet.
/// </summary>
[System.Serializable]
public class SlidesMinValueLocations
{
}

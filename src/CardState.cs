/// <summary>
/// Per-card flags and counts, replaced with a fresh instance each time Card.Create runs.
/// </summary>
public class CardState
{
    public bool canLook;
    public int amountOfLookingDirs;
    public bool canIlluminate;
    public bool isIlluminated;
    public bool isHighlighted;
}

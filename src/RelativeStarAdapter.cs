/// <summary>
/// One star of a constellation. randomSquarePosition (0 to 8) is its sub-cell inside its grid cell.
/// </summary>
public class RelativeStarAdapter
{
	public int randomSquarePosition;
}

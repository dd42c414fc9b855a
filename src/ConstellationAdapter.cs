/// <summary>
/// One constellation of the galaxy grid: its number, its grid coordinates and up to nine stars,
/// indexed by their place on a 3x3 grid. Absent stars are null.
/// </summary>
public class ConstellationAdapter
{
	public int constellationNumber;
	public int xCoordinate;
	public int yCoordinate;
	public RelativeStarAdapter[] relativeStars;
}

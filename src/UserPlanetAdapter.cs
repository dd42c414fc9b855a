/// <summary>
/// Where the player's planet is: its constellation and star, and the last constellation
/// coordinates of the map.
/// </summary>
public class UserPlanetAdapter
{
	public int constellationNumber;
	public int starNumber;
	public int lastConstellation_xCoordinate;
	public int lastConstellation_yCoordinate;
}

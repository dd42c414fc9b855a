/// <summary>
/// One planet of a star.
/// </summary>
public class PlanetAdapter
{
	public int planetId;
}

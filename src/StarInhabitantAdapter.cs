/// <summary>
/// The planets of one star.
/// </summary>
public class StarInhabitantAdapter
{
	public PlanetAdapter[] planets;
}

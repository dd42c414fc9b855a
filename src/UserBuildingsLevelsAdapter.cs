/// <summary>
/// The level of each of the player's buildings.
/// </summary>
public class UserBuildingsLevelsAdapter
{
	public int shipYardLevel;
	public int termoEnergyCollector;
	public int metallCollectorLevel;
	public int crystalCollectorLevel;
	public int deuteriumCollectorLevel;
	public int solarCollectorLevel;
	public int metallStorageLevel;
	public int crystallStorageLevel;
	public int deuteriumStorageLevel;
	public int roboticFactoryLevel;
	public int naniteFactoryLevel;
	public int researchLabLevel;
}

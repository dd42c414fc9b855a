/// <summary>
/// The level of each of the player's researches.
/// </summary>
public class UserResearchesLevelsAdapter
{
	public int energyTechnology;
	public int laserTechnology;
	/// <summary>
	/// Unlike most fields here it ends in Level; the server's ResearchLevels table names it that
	/// way for SpyTechnology.
	/// </summary>
	public int spyTechnologyLevel;
	public int computerTechnology;
	public int hyperspaceTechnology;
	public int gravitonTechnology;
	public int astrophysics;
	public int intergalacticResearchNetwork;
	public int ionTechnology;
	public int plasmaTechnology;
	public int hyperspaceDrive;
	public int impulseDrive;
	public int combustionDrive;
	public int armourTechnology;
	public int shieldingTechnology;
	public int weaponsTechnology;
}

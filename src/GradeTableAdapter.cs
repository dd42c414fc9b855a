/// <summary>
/// A price and requirement table in parallel arrays, one row per index. The building table names
/// its rows in buildingType, the research table in researchType; the ship table has no names and
/// its rows follow AvailableShipTypes.
/// </summary>
public class GradeTableAdapter
{
	public string[] buildingType;
	public string[] researchType;
	public int[] metallCost;
	public int[] crystallCost;
	public int[] deuteriumCost;
	public int[] energyuse;
	public int[] productionValue;
	public string[] technologyRestrictions;
	public string[] structureRestrictions;
}

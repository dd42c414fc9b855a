/// <summary>
/// One sector of a star system: its inhabitants, one per planet slot.
/// </summary>
public class SectorAdapter
{
	public SectorInhabitantAdapter[] sectorInhabitants;
}

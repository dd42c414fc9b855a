/// <summary>
/// Who lives in a star system, sector by sector.
/// </summary>
public class SystemInhabitantsAdapter
{
	public SectorAdapter[] sectors;
}

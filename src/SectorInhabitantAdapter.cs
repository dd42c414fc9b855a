/// <summary>
/// The player who lives on one planet of a sector.
/// </summary>
public class SectorInhabitantAdapter
{
	public int userId;
}

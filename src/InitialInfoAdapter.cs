/// <summary>
/// The player's state and the price tables, as getUserAdapter answers them. JsonMapper fills fields
/// by name, so these names must match the response keys.
/// </summary>
public class InitialInfoAdapter
{
	public double metallAmount;
	public double crystalAmount;
	public double deuteriumAmount;
	public int coinsAmount;
	public int totalWorkersAmount;
	public int totalScientistsAmount;
	public UserPlanetAdapter userPlanet;
	public UserBuildingsLevelsAdapter userBuildingsLevelsAdapter;
	public UserResearchesLevelsAdapter userResearchesLevelsAdapter;
	public UserShipAmountAdapter userShipAmountAdapter;
	public GradeTableAdapter buildingsGradeTableAdapter;
	public GradeTableAdapter researchGradeTableAdapter;
	public GradeTableAdapter shipsGradeTableAdapter;
	public ShipBuildQueueItemAdapter[] shipBuildQueueAdapter;
	public CurrentGradingAdapter currentGraidindStructuresAndResearches;
}

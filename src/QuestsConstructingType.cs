/// <summary>
/// What was built or researched, for the quests; Nothing for everything Queue does not map. Quest
/// JSON sends these as numbers.
/// </summary>
public enum QuestsConstructingType
{
	Nothing = 0,
	MetallMine = 1,
	CrystallMine = 2,
	DeuteriumMine = 3,
	MetallStorage = 4,
	CrystallStorage = 5,
	DeuteriumStorage = 6,
	ShipYard = 7,
	ResearchLab = 8,
	RoboticFactory = 9,
	NaniteFactory = 10,
	Solarplant = 11,
	TermoEnergyCollector = 12,
	CombustionDrive = 13,
	LightFighter = 14,
	RocketLauncher = 15,
}

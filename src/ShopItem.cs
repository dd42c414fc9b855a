/// <summary>
/// The shop's entries, in the order of its blocks 0 to 4.
/// </summary>
public enum ShopItem
{
	AdditionalWorker = 0,
	AdditionalScientist = 1,
	ShortShield = 2,
	LongShield = 3,
	Commander = 4,
}

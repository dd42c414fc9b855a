/// <summary>
/// Whether a building or research is being upgraded.
/// </summary>
public enum State
{
	NORMAL,
	UPGRADING
}

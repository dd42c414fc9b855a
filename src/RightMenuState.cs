/// <summary>
/// How many buttons the right-hand sub-menu shows.
/// </summary>
public enum RightMenuState
{
	TreeButtons,
	FourButtons,
	FiveButtons,
	SixButtons
}

/// <summary>
/// The player's messages in parallel arrays: the type of each and its body.
/// </summary>
public class MessagesAdapter
{
	public string[] messageType;
	public string[] messageBody;
}

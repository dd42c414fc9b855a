using UnityEngine;

/// <summary>
/// The laser volley sounds of one side of the battle; the shots play one of the first two at
/// random.
/// </summary>
public class audioListBattle : MonoBehaviour
{
	public AudioClip[] lasers;
}

using UnityEngine;

/// <summary>
/// Sizes a GUITexture to partOfScreenByHeight of the screen height, keeping the texture's aspect
/// ratio, and places it by the screen fractions positionX and positionY.
/// </summary>
public class PositionForGUI : MonoBehaviour {

	public float positionX;
	public float positionY;
	public bool fromRightBottomConner;
	public bool fromLeftBottomConner;
	public bool centerBottom;
	public float partOfScreenByHeight = 1f/6f;

	// Use this for initialization
	void Awake () {
		Rect position = guiTexture.pixelInset;
		// For example, a 1080-pixel-high screen with 1/6 gives height = 180, so a 2:1 texture
		// becomes 360 × 180.
		float koef = guiTexture.texture.width / (float)guiTexture.texture.height;
		float height = Screen.height*partOfScreenByHeight;
		// pixelInset y counts up from the bottom, so subtracting height puts the texture's top
		// edge positionY of the screen height below the screen top.
		position = new Rect(Screen.width * positionX,Screen.height*(1-positionY)-height,height*koef,height);
		// Later flags overwrite earlier placements. If several are set, centerBottom wins.
		if(fromRightBottomConner)
		{
			position = new Rect(Screen.width * (1-positionX)-height*koef,Screen.height*positionY,height*koef,height);
		}
		if(fromLeftBottomConner)  
		{             
			position = new Rect(Screen.width * (positionX),positionY*Screen.height,height*koef,height);   
		}
		// Centred horizontally, with "RushLab" moved to the same y.
		if(centerBottom)
		{   
			if(GameObject.Find("RushLab")!=null && GameObject.Find("RushLab").guiTexture!=null)
			{
				Rect position2 = GameObject.Find("RushLab").guiTexture.pixelInset;
				GameObject.Find("RushLab").guiTexture.pixelInset = new Rect(position2.left,positionY*Screen.height+height,position2.width,position2.height);
			} 
			position = new Rect((Screen.width - height*koef) * 0.5f,positionY*Screen.height+height,height*koef,height);   
		}   
		guiTexture.pixelInset = position; 
		
	}         
	/// <summary>
	/// Repeats the RushLab move after every object's Awake has run.
	/// </summary>
	void Start () {
		if(centerBottom)
		{
			float height = Screen.height*partOfScreenByHeight;
			if(GameObject.Find("RushLab")!=null && GameObject.Find("RushLab").guiTexture!=null)
			{
				Rect position2 = GameObject.Find("RushLab").guiTexture.pixelInset;
				GameObject.Find("RushLab").guiTexture.pixelInset = new Rect(position2.left,positionY*Screen.height+height,position2.width,position2.height);
			}
		}
	}
}

/*
 * Sizes a GUI texture to cover one side bar outside a centred 4:3 area. For example, a 1920x1080
 * screen has a 1440-wide 4:3 area, which gives an excessWidth of 480.
 */
using UnityEngine;


public class AspectCorrector: MonoBehaviour
{   
    public bool  left;   
    void Start()
    {
        Rect pixInsetParams;
        int excessWidth = Screen.width - (Screen.height * 4 / 3);
        if (left)
            pixInsetParams = new Rect(-Screen.width/2 - excessWidth / 2, -Screen.height/2, excessWidth, Screen.height);
        else
            pixInsetParams = new Rect(Screen.width/2 - excessWidth / 2, -Screen.height/2, excessWidth, Screen.height);

        guiTexture.pixelInset = pixInsetParams;
    }       
}

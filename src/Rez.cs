/*
 * Scales a GUI texture so its height equals the screen height, keeps its aspect ratio and centres
 * it.
 */
using UnityEngine;

public class Rez : MonoBehaviour {

    public void Start()
    {
        var guiTexture = GetComponent<GUITexture>();

        // For example, a 512-pixel-high texture on a 1080-pixel screen gives a scale of about
        // 2.11; the float cast avoids integer division.
        float scale = (float)Screen.height / guiTexture.texture.height;
        //гуи текстуру растягиваем на ВСЮ высоту экрана

        Rect newRect = new Rect(
                -guiTexture.texture.width * scale / 2,
                -guiTexture.texture.height * scale / 2,
                guiTexture.texture.width * scale,
                guiTexture.texture.height * scale);

        // The negative half-size offsets centre the rect on the object's screen position.
        guiTexture.pixelInset = newRect;
    }

}

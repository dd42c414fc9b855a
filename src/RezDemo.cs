/*
 * Sizes a GUI texture to a fraction of the screen width while keeping its aspect ratio.
 */
using UnityEngine;

public class RezDemo : MonoBehaviour {

    public float partOfScreen = 0.3f;

    void Start()
    {
        var guiTexture = GetComponent<GUITexture>();

        // With partOfScreen 0.3 on a 1920-wide screen and a 256-wide texture, scale is 2.25, so
        // the texture is drawn 576 pixels wide.
        float scale = partOfScreen * Screen.width / guiTexture.texture.width;

        // The x offset is half the screen width minus the full scaled width; with the numbers
        // above that is 960 - 576 = 384.
        Rect newRect = new Rect(
                Screen.width / 2 - guiTexture.texture.width * scale,
                Screen.height / 2 - guiTexture.texture.height * scale,
                guiTexture.texture.width * scale,
                guiTexture.texture.height * scale
            );

        guiTexture.pixelInset = newRect;
    }

}

/*
 * Fades a full-screen background and a galaxy image in or out through named animation clips, and
 * switches the Flash GUI and map objects to match. Start finds those objects by name and sizes
 * both textures to the current screen. After that, Show and Hide switch state, and the show flag
 * stops either one from repeating. HideFlash and ShowFlash drive the map clip's frames.
 */
using System;
using UnityEngine;


public class BackGroundScale : MonoBehaviour
{
    /// <summary>
    /// Starts false in Start. Show and Hide act only when it differs from the state they set, so
    /// repeated calls do nothing.
    /// </summary>
    private bool show;

    public float speed;

    public GameObject camOverFlash;

    public CameraFly camFly;

    public float myOrbitRadius;

    public MapHandlerScript camOverMap;

    private GameObject Flash;

    public GUITexture galaxy;

    public BackGroundScale()
    {
        this.speed = 100f;
    }

    public void Hide()
    {
        if (this.show)
        {
            this.Flash.SetActive(true);
            this.camOverFlash.SetActive(true);
            this.show = false;
            this.camOverMap.playForward = false;
            // QueueMode.PlayNow starts this clip at once, without waiting for any clip already
            // playing.
            this.animation.PlayQueued("HideBack", QueueMode.PlayNow);
        }
    }

    /// <summary>
    /// Jumps the map clip to frame 16, resets the menu clip to frame 1, plays the map back toward
    /// its start and clears the sector selection.
    /// </summary>
    private void HideFlash()
    {
        this.camOverMap.map.gotoAndPlay(16);
        this.camOverMap.menu.gotoAndStop(1);
        this.camOverMap.map.playBackwards();
        this.camOverMap.sectorWasSelected = false;
    }

    public void Show()
    {
        if (!this.show)
        {
            this.Flash.SetActive(false);
            this.camOverFlash.SetActive(false);
            this.show = true;
            this.camOverMap.playForward = true;
            this.animation.PlayQueued("showBack", QueueMode.PlayNow);
        }
    }

    private void ShowFlash()
    {
        this.camOverMap.sectorWasSelected = false;
        this.camOverMap.map.gotoAndPlay(2);
    }

    private void Start()
    {
        this.Flash = GameObject.Find("FlashGUI");
        this.camOverFlash = GameObject.Find("FlashGUI_QuickMenuHandler");
        this.camOverMap = GameObject.Find("FlashGUI_Map").GetComponent<MapHandlerScript>();
        this.camFly = UnityEngine.Object.FindObjectOfType(typeof(CameraFly)) as CameraFly;
        this.show = false;
        this.myOrbitRadius = 3.9f;
        // The inset is centred on the texture's position. At 1280x720 it is (-640, -360, 1280,
        // 720) and fills the screen.
        this.guiTexture.pixelInset = new Rect(-Screen.width * 0.5f, -Screen.height * 0.5f, Screen.width, Screen.height);
        // A square the height of the screen, moved right by a tenth of the width using integer
        // division. At 1280x720 it is (-232, -360, 720, 720).
        this.galaxy.pixelInset = new Rect(-Screen.height * 0.5f + Screen.width / 10, -Screen.height * 0.5f, Screen.height, Screen.height);
        // Alpha 0 keeps both images invisible until an animation raises it.
        this.guiTexture.color = new Color(0.5f, 0.5f, 0.5f, 0f);
        this.galaxy.color = new Color(0.5f, 0.5f, 0.5f, 0f);
    }

    private void Update()
    {
    }
}

/*
 * Sets a name label to fixed text on start, and OnText and OffText show or hide the grouped text
 * object.
 */
using UnityEngine;

public class InfoAboutPlanetOnMapInSystem : MonoBehaviour {

    public GameObject allText;
    public TextMesh name;

    void Start()
    {
        name.text = "player356";
    }

    void Update()
    {

    }

    void OnText()
    {
        allText.SetActive(true);
    }

    void OffText()
    {
        allText.SetActive(false);
    }

}

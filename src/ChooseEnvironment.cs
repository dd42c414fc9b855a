/*
 * Switches between two scene variants: each press of E activates one of var1 and var2 and
 * deactivates the other, and the first press shows var1.
 */
using UnityEngine;

public class ChooseEnvironment : MonoBehaviour
{
    public GameObject var1;
    public GameObject var2;
    public GameObject lasers;
    public GameObject Shields1;
    public GameObject Shields2;
    public GameObject Shields3;
    public GameObject[] shilds;

    /// <summary>
    /// Flipped after the SetActive calls, so the first press uses false.
    /// </summary>
    bool choose = false;
    int i = 0;

    void Update()
    {

        if (Input.GetKeyDown(KeyCode.E))
        {
            var1.SetActive(!choose);
            var2.SetActive(choose);
            choose = !choose;
        }
    }

    void OnGUI()
    {
    }
}

/*
 * A MonoBehaviour whose OnGUI hook draws nothing.
 */
using UnityEngine;

public class ResearchGUI : MonoBehaviour
{
    void OnGUI()
    {
    }
}

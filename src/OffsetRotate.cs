/*
 * Scrolls the shared material's main texture each frame, at scrollSpeedX and scrollSpeedY units
 * per second.
 */
using UnityEngine;

public class OffsetRotate : MonoBehaviour {

    private Vector2 offset;
    private float offsetX;
    private float offsetY;

    public float scrollSpeedX = 0.5f;
    public float scrollSpeedY = 0.15f;


    void Start()
    {

    }

   void Update()
    {
        offset.x += Time.deltaTime * scrollSpeedX;
        offset.y += Time.deltaTime * scrollSpeedY;

        // The remainder keeps each offset between -1 and 1, so it cannot grow without bound.
        offset.x = offset.x % 1;
        offset.y = offset.y % 1;

        // sharedMaterial is changed, so every renderer using this material scrolls as well.
        renderer.sharedMaterial.SetTextureOffset("_MainTex", offset);
    }

}

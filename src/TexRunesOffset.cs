/*
 * Scrolls the material's main texture sideways by 0.002 each frame.
 */
using UnityEngine;


public class TexRunesOffset : MonoBehaviour
{
    public float TextureOffset;

    private void Start()
    {
        this.TextureOffset = 0f;
    }

    private void Update()
    {
        // Keeps the offset in [0, 1) so the float doesn't grow without limit.
        if (this.TextureOffset >= 1f)
        {
            this.TextureOffset = this.TextureOffset % 1f;
        }
        this.TextureOffset += 0.002f;
        this.gameObject.renderer.material.mainTextureOffset = new Vector2(this.TextureOffset, 0f);
    }
}

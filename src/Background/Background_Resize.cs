/*
 * Sets the child Model's texture offset and tiling once at start from this object's position and
 * scale, repeating the texture once per Texture_size units.
 */
using UnityEngine;

public class Background_Resize : MonoBehaviour
{
    public float Texture_size = 0.75f;

    void Start()
    {
        transform.FindChild("Model").renderer.material.mainTextureOffset = new Vector2(transform.position.x + transform.localScale.x / 2, transform.position.y + transform.localScale.y / 2);
        transform.FindChild("Model").renderer.material.mainTextureScale = new Vector2(transform.localScale.x / Texture_size, transform.localScale.y / Texture_size);
    }
}

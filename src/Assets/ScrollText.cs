/*
 * Scrolls this renderer's main texture, with the offset growing with elapsed time. For example, 2
 * s at 0.5 gives an offset of 1.
 */
using UnityEngine;

public class ScrollText : MonoBehaviour {
    public float ScrollX = 0.5f;
    public float ScrollY = 0.5f;

    void Update() {
        float OffsetX = Time.time * ScrollX;
        float OffsetY = Time.time * ScrollY;
        GetComponent<Renderer>().material.mainTextureOffset = new Vector2(
            OffsetX, OffsetY);
    }
}

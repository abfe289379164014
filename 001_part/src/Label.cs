/*
 * Floating text that drifts upward and fades every frame, then destroys its own GameObject once it
 * is fully transparent.
 */
using UnityEngine;

[System.Serializable]
public class Label : MonoBehaviour
{
    public virtual void Start ()
    {
    }
    public virtual void Update ()
    {
        // The target is rebuilt from the current offset each frame, always 20 pixels higher, so
        // the label keeps rising instead of stopping at a fixed point.
        transform.guiText.pixelOffset = Vector2.Lerp(transform.guiText.pixelOffset, new Vector2(transform.guiText.pixelOffset.x, transform.guiText.pixelOffset.y + 20), Time.deltaTime * 5);
        Color tempcolor = transform.guiText.color;
        // Alpha falls by 0.4 per second, so a label starting at alpha 1 lasts about 2.5 seconds.
        tempcolor.a -= 0.2f * Time.deltaTime * 2;
        transform.guiText.color = tempcolor;
        // An alpha at or below zero triggers removal.
        if(!(transform.guiText.color.a > 0)) Destroy(transform.gameObject);
    }
}

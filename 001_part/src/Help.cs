/*
 * Help button that shows a glow texture while pressed and goes back to the normal texture when the
 * pointer leaves or is released. A release also plays the click sound.
 */
using UnityEngine;

[System.Serializable]
public class Help : MonoBehaviour
{
    public Texture2D texture_helpNormal;
    public Texture2D texture_helpGlow;
    public AudioClip sfx_btn;

    public virtual void Start ()
    {
    }
    public virtual void OnMouseDown ()
    {
        guiTexture.texture = texture_helpGlow;
    }
    public virtual void OnMouseExit ()
    {
        guiTexture.texture = texture_helpNormal;
    }
    public virtual void OnMouseUpAsButton ()
    {
        guiTexture.texture = texture_helpNormal;
        // PlayOneShot plays the click on this object's AudioSource without replacing any clip it
        // already holds.
        audio.PlayOneShot(sfx_btn);
    }
}

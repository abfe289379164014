/*
 * Resume button that shows a glow texture while pressed and restores the normal texture when the
 * pointer leaves or is released. On release it also tells GamePlay that the resume button was
 * pressed.
 */
using UnityEngine;

[System.Serializable]
public class ResumeTheGame : MonoBehaviour
{
    public Texture2D texture_resumeNor;
    public Texture2D texture_resumeGlow;

    public virtual void Start ()
    {
    }
    public virtual void OnMouseDown ()
    {
        guiTexture.texture = texture_resumeGlow;
    }
    public virtual void OnMouseExit ()
    {
        guiTexture.texture = texture_resumeNor;
    }
    public virtual void OnMouseUpAsButton ()
    {
        guiTexture.texture = texture_resumeNor;
        GamePlay.@delegate.ButtonPressed(Button.btnResume);
    }
}

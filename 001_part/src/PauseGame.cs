/*
 * Pause button that starts out inactive. It shows a glow while pressed. On release it tells
 * GamePlay the pause button was pressed, but only while GamePlay.playerStatus is actived.
 */
using UnityEngine;

[System.Serializable]
public class PauseGame : MonoBehaviour
{
    public Texture2D texture_pauseNormal;
    public Texture2D texture_pauseGlow;

    public AudioClip sfx_btn;

    public virtual void Start ()
    {
        // The object deactivates itself at startup, so the button stays hidden until something
        // activates it.
        transform.active = false;
    }
    public virtual void OnMouseDown ()
    {
        if(GamePlay.playerStatus == PlayerStatus.actived)
            guiTexture.texture = texture_pauseGlow;
    }
    public virtual void OnMouseExit ()
    {            
        // The texture is reset whatever the player status, so any glow set earlier is cleared.
        guiTexture.texture = texture_pauseNormal;
    }
    public virtual void OnMouseUpAsButton ()
    {
        if(GamePlay.playerStatus == PlayerStatus.actived)
        {
        	guiTexture.texture = texture_pauseNormal;
        	GamePlay.@delegate.ButtonPressed(Button.btnPaused);
        }
           
    }
}

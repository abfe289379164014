/*
 * Main menu play button. On Awake it caps the frame rate at 60, asks JCBridge for an interstitial
 * ad and sets the music target to menu. Pressing shows a glow texture. Releasing closes two door
 * GUITextures, one from above and one from below, over half a second. When the doors finish,
 * NextLevel loads level_1.
 */
using UnityEngine;

[System.Serializable]
public class MainMenu : MonoBehaviour
{
    public Texture2D texture_playNormal;
    public Texture2D texture_playGlow;

    public GUITexture loadScreen;

    public GUITexture gui_topDoor;
    public GUITexture gui_buttomDoor;
    
    public AudioClip sfx_btn;

    public virtual void Awake ()
    {
        Application.targetFrameRate = 60;  
        JCBridge.LaunchAdInterstitial();
        // MusicPlayingScript.Update starts the looping menu music once it sees that this flag
        // differs from the current flag.
        MusicPlayingScript.targetMusicFlag = "menu";
    }
    public virtual void OnMouseDown ()
    {
        guiTexture.texture = texture_playGlow;
    }
    public virtual void OnMouseExit ()
    {
        guiTexture.texture = texture_playNormal;
    }
    public virtual void OnMouseUpAsButton ()
    {
        guiTexture.texture = texture_playNormal;
        
        // Each door is reset to y -1 or y 1 before it is shown, so both tweens start from the same
        // place every time.
        Vector3 buttomPosition = gui_buttomDoor.transform.position;
        buttomPosition.y = -1;
        gui_buttomDoor.transform.position = buttomPosition;
        Vector3 topPosition = gui_topDoor.transform.position;
        topPosition.y = 1;
        gui_topDoor.transform.position = topPosition;
                
        gui_buttomDoor.enabled = true;
        gui_topDoor.enabled = true;            
        iTween.MoveTo(gui_topDoor.gameObject, iTween.Hash("position", new Vector3(0,0,gui_topDoor.transform.position.z), "easetype", iTween.EaseType.linear, "time", 0.5f));
        // Only this tween has an oncomplete callback. Both tweens are linear and take 0.5 seconds,
        // so the scene loads just as the doors meet.
        iTween.MoveTo(gui_buttomDoor.gameObject, iTween.Hash("position", new Vector3(0,0,gui_buttomDoor.transform.position.z), "easetype", iTween.EaseType.linear, "time", 0.5f,"oncomplete","NextLevel","oncompletetarget",gameObject));
    }
    public virtual void NextLevel ()
    {
		Application.LoadLevel("level_1");
    }
}

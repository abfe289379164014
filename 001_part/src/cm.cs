/*
 * Button that swaps between glow and normal textures on press and exit. On release it closes two
 * door GUITextures from top and bottom over half a second. It then asks GamePlay to restart with
 * btnRestart.
 */
using UnityEngine;

[System.Serializable]
public class cm : MonoBehaviour
{
    public Texture2D texture_resumeNor;
    public Texture2D texture_resumeGlow;

    public GUITexture gui_topDoor;
    public GUITexture gui_buttomDoor;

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
               
        // Each door is placed at y -1 or y 1 first, so both tweens start from the same spot
        // whatever their last position was.
        Vector3 buttomPosition = gui_buttomDoor.transform.position;
        buttomPosition.y = -1;
        gui_buttomDoor.transform.position = buttomPosition;
        Vector3 topPosition = gui_topDoor.transform.position;
        topPosition.y = 1;
        gui_topDoor.transform.position = topPosition;
                
        gui_buttomDoor.enabled = true;
        gui_topDoor.enabled = true;            
        iTween.MoveTo(gui_topDoor.gameObject, iTween.Hash("position", new Vector3(0,0,gui_topDoor.transform.position.z), "easetype", iTween.EaseType.linear, "time", 0.5f));
        // Only the bottom door's tween has a callback. Both timings are 0.5 seconds and linear, so
        // the doors meet just as RestartTheGame runs.
        iTween.MoveTo(gui_buttomDoor.gameObject, iTween.Hash("position", new Vector3(0,0,gui_buttomDoor.transform.position.z), "easetype", iTween.EaseType.linear, "time", 0.5f,"oncomplete","RestartTheGame","oncompletetarget",gameObject));
    }
    public virtual void RestartTheGame ()
    {
        GamePlay.@delegate.ButtonPressed(Button.btnRestart);
    }
}

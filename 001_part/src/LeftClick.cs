/*
 * Turns a press on its GUI texture into a left button press for GamePlay's shared delegate.
 * Touches are polled each frame in Update, mouse clicks arrive through OnMouseDown, and both paths
 * apply the same checks against GamePlay's static state.
 */
using System;
using UnityEngine;

[Serializable]
public class LeftClick : MonoBehaviour
{
    public virtual void Start()
    {
        // Starts hidden, so Update ignores touches until the texture is enabled again.
        guiTexture.enabled = false;
    }

    public virtual void Update()
    {
        int touchCount = Input.touchCount;
        if (PlayerStatus.deActived != GamePlay.playerStatus && 0 < touchCount)
        {
            for (int i = 0; i < touchCount; i ++)
            {
                Touch touch = Input.GetTouch(i);
                if (guiTexture.HitTest(touch.position) && guiTexture.enabled)
                {
                    if (touch.phase == TouchPhase.Began)
                    {
                        if (GamePlay.@delegate.animationStatus == 0)
                        {
                            // Hiding the texture before sending the press makes later touches in
                            // this frame fail the enabled check, so at most one press is sent per
                            // frame.
                            guiTexture.enabled = false;
                            GamePlay.@delegate.ButtonPressed(Button.left);
                        }
                        if (2 == GamePlay.oneTimeFlag)
                        {
                            GamePlay.oneTimeFlag = 3;
                            GamePlay.@delegate.DeactiveIndicator();
                        }
                    }
                }
            }
        }
    }

    public virtual void OnMouseDown()
    {
        if (GamePlay.@delegate.animationStatus == 0)
        {
            guiTexture.enabled = false;
            GamePlay.@delegate.ButtonPressed(Button.left);
        }
        if (2 == GamePlay.oneTimeFlag)
        {
            GamePlay.oneTimeFlag = 3;
            GamePlay.@delegate.DeactiveIndicator();
        }
    }
}

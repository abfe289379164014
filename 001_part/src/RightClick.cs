/*
 * Works like the left-button handler but sends Button.right. A touch that begins on the visible
 * texture, or a mouse press, sends the press while animationStatus is 0 and hides the texture.
 * Start leaves the texture's visibility unchanged.
 */
using System;
using UnityEngine;

[Serializable]
public class RightClick : MonoBehaviour
{
    public virtual void Start()
    {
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
                            guiTexture.enabled = false;
                            GamePlay.@delegate.ButtonPressed(Button.right);
                        }
                        // The flag moves from 2 to 3, so once it is 3 later presses no longer
                        // deactivate the indicator here.
                        if (2 == GamePlay.oneTimeFlag)
                        {
                            GamePlay.oneTimeFlag = 3;
                            GamePlay.@delegate.DeactiveIndicator();
                            print("DEACTIVE");
                        }
                    }
                }
            }
        }
    }

    public virtual void OnMouseDown()
    {
        // This path skips the player status and enabled checks that Update applies to touches.
        if (GamePlay.@delegate.animationStatus == 0)
        {
            guiTexture.enabled = false;
            GamePlay.@delegate.ButtonPressed(Button.right);
        }
        if (2 == GamePlay.oneTimeFlag)
        {
            GamePlay.oneTimeFlag = 3;
            GamePlay.@delegate.DeactiveIndicator();
        }
    }
}

/*
 * Turns touch input into fire and aim controls. Each frame it walks every touch. A touch on the
 * fire button's GUITexture sets the static isFired flag and swaps the button texture. A drag
 * anywhere else turns the camera by writing clamped angles into cameraRotation, and a touch ending
 * off the button sets isTouchedCancled. Separately, isFired is forced off at the end of any frame
 * in which no touch lies inside rect, a screen-scaled rectangle.
 */
using System;
using UnityEngine;

[Serializable]
public class FireBullets : MonoBehaviour
{
    public Texture2D texture_rightNormal;

    public Texture2D texture_rightGlow;

    public ShooterGameCamera cameraRotation;

    /// <summary>
    /// The accumulated angles start at 0 and are copied into cameraRotation, so they overwrite any
    /// angle set there by other code.
    /// </summary>
    private Single horizontalVar;

    private Single verticalVar;

    private Single rotateSpeed;

    private Single horizontalAngle;

    private Single verticalAngle;

    [NonSerialized]
    public static Int32 isTouchedCancled;

    [NonSerialized]
    public static Int32 isFired;

    private Int32 countTouches;

    private Int32 previousTotalTouches;

    private Rect rect;

    private Int32 isTouched;

    public virtual void Awake()
    {
        isTouchedCancled = 0;
        isFired = 0;
        isTouched = 0;
    }

    public virtual void Start()
    {
        // Scaled from a 480x320 reference in integer math. On a 480x320 screen, the rect spans x
        // 300 to 500 and y -15 to 185 in touch pixel coordinates.
        rect = new Rect((300 * Screen.width / 480), ((-15) * Screen.height / 320), (200 * Screen.width / 480), (200 * Screen.height / 320));
        guiTexture.enabled = false;
    }

    public virtual void Update()
    {
        Int32 totalTouches = Input.touchCount;
        // Reset every frame, so isFired clears when no touch lies in rect.
        isTouched = 0;
        if (GamePlay.playerStatus == PlayerStatus.actived && totalTouches > 0)
        {
            for (Int32 i = 0; i < totalTouches; i++)
            {
                Touch touch = Input.GetTouch(i);
                if (guiTexture.HitTest(touch.position))
                {
                    // Began and Stationary both set firing, so holding still on the button keeps
                    // isFired at 1 each frame.
                    if (touch.phase == TouchPhase.Began)
                    {
                        countTouches = 0;
                        isFired = 1;
                        guiTexture.texture = texture_rightGlow;
                    }
                    if (touch.phase == TouchPhase.Canceled || touch.phase == TouchPhase.Ended)
                    {
                        isFired = 0;
                        guiTexture.texture = texture_rightNormal;
                    }
                    if (touch.phase == TouchPhase.Stationary)
                    {
                        isFired = 1;
                        guiTexture.texture = texture_rightGlow;
                    }
                }
                else
                {
                    if (touch.phase == TouchPhase.Moved && GamePlay.playerStatus == PlayerStatus.actived)
                    {
                        Single deltaX = touch.deltaPosition.x;
                        Single deltaY = touch.deltaPosition.y;
                        if (!(deltaX <= 0))
                        {
                            // Scales pixels by frame time: a 9-pixel move at 60 fps gives 9 / 1.5
                            // * (1/60) * 60 = 6, while at 30 fps the same move gives 12. Positive
                            // moves clamp at the max angle and negative moves at the min; vertical
                            // works the same way.
                            horizontalVar += deltaX / 1.5f * Time.deltaTime * 60;
                            if (!(horizontalVar < cameraRotation.maxHorizotalAngle))
                            {
                                horizontalVar = cameraRotation.maxHorizotalAngle;
                            }
                            cameraRotation.angleH = horizontalVar;
                        }
                        if (!(deltaX >= 0))
                        {
                            horizontalVar += deltaX / 1.5f * Time.deltaTime * 60;
                            if (!(horizontalVar > cameraRotation.minHorizotalAngle))
                            {
                                horizontalVar = cameraRotation.minHorizotalAngle;
                            }
                            cameraRotation.angleH = horizontalVar;
                        }
                        if (!(deltaY <= 0))
                        {
                            verticalVar += deltaY / 1.5f * Time.deltaTime * 60;
                            if (!(verticalVar < cameraRotation.maxVerticalAngle))
                            {
                                verticalVar = cameraRotation.maxVerticalAngle;
                            }
                            cameraRotation.angleV = verticalVar;
                        }
                        if (!(deltaY >= 0))
                        {
                            verticalVar += deltaY / 1.5f * Time.deltaTime * 60;
                            if (!(verticalVar > cameraRotation.minVerticalAngle))
                            {
                                verticalVar = cameraRotation.minVerticalAngle;
                            }
                            cameraRotation.angleV = verticalVar;
                        }
                    }
                    // isTouchedCancled is set only here and reset only in Awake, so it stays 1
                    // after the first off-button touch ends.
                    if (touch.phase == TouchPhase.Canceled || touch.phase == TouchPhase.Ended)
                    {
                        isTouchedCancled = 1;
                    }
                }
                if (rect.Contains(touch.position))
                {
                    isTouched = 1;
                }
            }
        }
        // This overrides the per-touch result: a press on the button still stops firing if no
        // touch position lies inside rect.
        if (isTouched == 0)
        {
            isFired = 0;
            guiTexture.texture = texture_rightNormal;
        }
    }
}

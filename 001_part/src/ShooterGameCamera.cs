using UnityEngine;

/// <summary>
/// Turns the camera by the angles FireBullets sets from touch drags, within the limits it reads.
/// </summary>
[System.Serializable]
public class ShooterGameCamera : MonoBehaviour
{
    public float maxHorizotalAngle = 30;
    public float minHorizotalAngle = -30;
    public float maxVerticalAngle = 15;
    public float minVerticalAngle = -10;
    public float angleH;
    public float angleV;

    public virtual void Update ()
    {
        transform.localRotation = Quaternion.Euler(-angleV, angleH, 0);
    }
}

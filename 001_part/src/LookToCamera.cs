/*
 * Turns this object every frame so that its forward axis points at the main camera.
 */
using UnityEngine;

[System.Serializable]
public class LookToCamera : MonoBehaviour
{
    public virtual void Start ()
    {
    }
    public virtual void Update ()
    {
        transform.LookAt(Camera.main.transform);
    }
}

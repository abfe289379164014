/*
 * Casts a ray forward from this transform every frame and stores the result for GetHitInfo. A
 * caller that runs before this Update in the same frame gets the previous frame's result.
 */
using UnityEngine;

[System.Serializable]
public class PerFrameRaycast : MonoBehaviour
{
    private RaycastHit hitInfo;
    private Transform tr;

    public virtual void Awake ()
    {
        tr = transform;
    }
    public virtual void Update ()
    {
        hitInfo = new RaycastHit();
        // The cast has no length limit and uses the default layers.
        Physics.Raycast (tr.position, tr.forward, out hitInfo);
    }
    public virtual RaycastHit GetHitInfo ()
    {
        return hitInfo;
    }
}

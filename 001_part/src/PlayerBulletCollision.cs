/*
 * Bullet that casts a ray ahead of itself every frame. On the first hit while tagged 1 it changes
 * its tag to 0. It then sends the hit, plus a ray through the centre of the screen, to
 * GamePlay.SendCollisionDetails.
 */
using UnityEngine;

[System.Serializable]
public class PlayerBulletCollision : MonoBehaviour
{
    public RaycastHit hit1;
    public Ray ray;
    
    public virtual void Awake ()
    {

    }
    public virtual void Start ()
    {

    }
    public virtual void Update ()
    {
        // The ray is as long as the renderer's size on the world Z axis, so only hits within about
        // one bullet length ahead count.
        if(Physics.Raycast(transform.position, transform.TransformDirection(Vector3.forward), out hit1, transform.renderer.bounds.size.z))
        {
            if(transform.tag == "1")
            {
                // Changing the tag from 1 to 0 means each bullet reports only once.
                transform.tag = "0";
                ray = Camera.main.ScreenPointToRay(new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0));
                GamePlay.@delegate.SendCollisionDetails(hit1,ray);
            }
        }    
        Debug.DrawRay(transform.position, transform.TransformDirection(Vector3.forward) * transform.renderer.bounds.size.z, Color.black);
    }
}

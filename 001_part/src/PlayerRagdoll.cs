/*
 * On Start, pushes the target rigidbody backward relative to this transform with a random force
 * from 50 to 99.
 */
using UnityEngine;

[System.Serializable]
public class PlayerRagdoll : MonoBehaviour
{
    public Transform target;
    public virtual void Start ()
    {
        target.rigidbody.AddForce(transform.TransformDirection(Vector3.back) * Random.Range(50,100));
    }
    public virtual void Update ()
    {
    }
}

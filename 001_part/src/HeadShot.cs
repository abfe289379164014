/*
 * Component whose Start, Update and DestroyWithParent bodies are all empty.
 */
using UnityEngine;

[System.Serializable]
public class HeadShot : MonoBehaviour
{
    public virtual void Start ()
    {
    }
    public virtual void Update ()
    {
    }
    public virtual void DestroyWithParent ()
    {
    }
}

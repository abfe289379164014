/*
 * Component holding only a parent Transform field; its Start and Update bodies are empty.
 */
using UnityEngine;

[System.Serializable]
public class HeadParent : MonoBehaviour
{
    public Transform parent;
    public virtual void Start ()
    {
    }
    public virtual void Update ()
    {
    }
}

/*
 * Makes a muzzle flash flicker by setting a random Y and Z scale and a random Z rotation from 0 to
 * 90 degrees every frame.
 */
using UnityEngine;

[System.Serializable]
public class MuzzleFlashAnimate : MonoBehaviour
{
    public virtual void Update ()
    {
        transform.localScale = new Vector3(1,Random.Range(0.5f,1.5f),Random.Range(0.2f,5f));
        Vector3 angles = transform.localEulerAngles;
        angles.z = Random.Range(0,90f);
        transform.localEulerAngles = angles;
    }
}

/*
 * Gives a destructible cover object a hit count. Each ReduceCPHealth call subtracts damage and
 * spawns smoke at the object and a hit effect at the impact point. Once health reaches zero or
 * less, it shakes the main camera and destroys the object.
 */
using System;
using UnityEngine;

[Serializable]
public class EnemyCoverPointHealth : MonoBehaviour
{
    public Int32 health;

    [HideInInspector]
    public Int32 eCPTag;

    public Transform hitEffect;

    public Transform smokeEffect;

    [NonSerialized]
    public static EnemyCoverPointHealth @delegate;

    public EnemyCoverPointHealth() : base()
    {
        health = 5;
    }

    public virtual void Awake()
    {
        eCPTag = 1;
        @delegate = this;
    }

    public virtual void Update()
    {
    }

    /// <summary>
    /// Example: with health 5 and amount 2, hits leave 3, then 1, then -1, so the third hit
    /// destroys it.
    /// </summary>
    public virtual void ReduceCPHealth(RaycastHit hit, Int32 amount)
    {
        health -= amount;
        UnityEngine.Object.Instantiate(smokeEffect, transform.position, smokeEffect.localRotation);
        if (health <= 0)
        {
            iTween.ShakePosition(Camera.main.gameObject, iTween.Hash("amount", new Vector3(0.08f, 0.05f, 0), "time", 0.05f));
            UnityEngine.Object.Instantiate(hitEffect, hit.point, hitEffect.localRotation);
            UnityEngine.Object.Destroy(transform.gameObject);
        }
        else
        {
            UnityEngine.Object.Instantiate(hitEffect, hit.point, hitEffect.localRotation);
        }
    }
}

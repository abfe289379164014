/*
 * Player cover that can be destroyed, starting with 5 health. Each DamageCover call while the
 * cover is active subtracts the amount and spawns smoke plus a hit effect. At zero or below it
 * shakes the camera, stops taking damage and destroys the cover. The static delegate points to the
 * most recently awakened instance.
 */
using UnityEngine;

[System.Serializable]
public class PlayerCoverPointHealth : MonoBehaviour
{
    public float health;
    public Transform effect;
    public Transform smokeEffect;
    private int pCPTag;

    [System.NonSerialized]
    public static PlayerCoverPointHealth @delegate;

    public PlayerCoverPointHealth ()
    {
        health = 5;
    }
    public virtual void Awake ()
    {
        @delegate = this;
        // pCPTag 1 means the cover still accepts damage. It is cleared before Destroy because the
        // object stays alive until the end of the frame.
        pCPTag = 1;
    }
    public virtual void Update ()
    {
    }
    public virtual void DamageCover (int reduceAmount)
    {
        if(pCPTag == 1)
        {
        health -= reduceAmount;      
        Instantiate(smokeEffect, transform.position, smokeEffect.localRotation);
        
        // With 5 health and 1 damage per hit, the fifth hit reaches this branch.
        if(!(health > 0))
        {
            iTween.ShakePosition(Camera.main.gameObject, iTween.Hash("amount",new Vector3(0.2f,0.1f,0.2f),"time",0.3f));
            
            Instantiate(effect, transform.position, effect.localRotation);
            pCPTag = 0;            
            Destroy(transform.gameObject);       
        }
        else
        {
            Instantiate(effect, transform.position, effect.localRotation);
        }
        }
    }
}

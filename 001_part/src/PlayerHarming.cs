/*
 * Enemy bullet that plays its firing sound on Start. It removes itself after 4 seconds, or sooner
 * once it is more than 10 units behind the player on Z. On a trigger contact while tagged 1 it
 * does one of three things: deals 1 damage to a PlayerCoverPointHealth, sparks and hides on a
 * protector, or takes a twentieth of full health from the player through GamePlay.ReduceHealth.
 */
using UnityEngine;

[System.Serializable]
public class PlayerHarming : MonoBehaviour
{
    public Transform coverEffect;    
    private float damageCpAmount;
    private float damagePlrAmount;
    public RaycastHit hit;
    public AudioClip sound_bullet;

    public virtual void Start ()
    {
        GamePlay.@delegate.audioSource.audio.PlayOneShot(sound_bullet);
        
        damageCpAmount = 1;
        // For example, a fullHealth of 100 gives 5 damage per hit, so twenty hits use it all up.
        damagePlrAmount = GamePlay.@delegate.fullHealth / 20; 
        if(transform.gameObject != null)
            Destroy(transform.gameObject, 4);   
    }
    public virtual void Update ()
    {
        if(!(transform.position.z >= GamePlay.player.transform.position.z - 10))
        {
            if(transform.gameObject != null)
                Destroy(transform.gameObject);
        }
    }
    public virtual void OnTriggerEnter (Collider collideObj)
    {
        if (collideObj.transform.GetComponent(typeof(PlayerCoverPointHealth))!=null && transform.tag == "1")
        {    
            // The tag changes to 0 before each effect, so the later checks in this call, and any
            // later triggers, do nothing.
            transform.tag = "0";
            (collideObj.transform.GetComponent(typeof(PlayerCoverPointHealth)) as PlayerCoverPointHealth).DamageCover((int)damageCpAmount);     
            Destroy(transform.gameObject);       
        }
        if (collideObj.tag == "protector" && transform.tag=="1")
        {
            transform.tag = "0";
            Instantiate(coverEffect, transform.position, coverEffect.localRotation);
            renderer.enabled = false;
            // The renderer is already hidden, and the object lingers 0.2 seconds before it is
            // destroyed.
            Destroy(transform.gameObject,0.2f);
        }
        // Hitting the player does not destroy the bullet; the 4 second timer or the distance check
        // in Update removes it.
        if (collideObj.tag == "shooterPlr" && transform.tag=="1")
        {
            transform.tag = "0";
            GamePlay.@delegate.ReduceHealth(damagePlrAmount);
        }
    }
}

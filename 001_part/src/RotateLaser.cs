/*
 * Drives an enemy's sniper laser. An invisible target wanders near the player through chained
 * tweens while the laser aims at it. When the ray meets the player or a cover after the delay, a
 * charge-and-fire coroutine deals damage and then hands over to a rearm coroutine. All three
 * stages cycle through the shared timer, hit and hit-flag fields.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class RotateLaser : MonoBehaviour
{
    public  Transform parent ;
	public  Material laserRedMat;
    public  Material laserBlueMat;
    private GameObject  target;
	private Vector3 currentPosition ;
	private float speed ;
	private RaycastHit hit;
	private float timer;
	private int shootTime;
	private Transform playerCoverBlock;
	private LineRenderer lineRenderer;
    private bool shootFlag;
    private float shootTimer;
    private float reduceAmount;
    private int reducePer;

    public  Transform laserEffect ;
    public  Transform roundLaser;
    public  RaycastHit hitRef;
    public AudioClip sound_SnipperShot ;

	private float reducePcAmount;

    private int pcHited;
    private int plrHited;
   
    
    public void Start (){
			
			// Damage to a cover is fixed at the cover health read once here, and is cast to int
			// when applied.
			reducePcAmount= PlayerCoverPointHealth.@delegate.health;
			target = new GameObject ( "Laser Target" );
			target.transform.position = GamePlay.player.position;
			currentPosition = target.transform.position;
			speed = 4f;
			timer =0;
			// A shot can start only after timer exceeds these 3 seconds.
			shootTime = 3;
			RotateRandomly();
	    	lineRenderer = this.GetComponent (typeof(LineRenderer)) as LineRenderer;
            // Player damage per shot is a third of full health, e.g. 100 gives 33.33.
            reduceAmount = GamePlay.@delegate.fullHealth/3;       
}

public void RotateRandomly(){
            if (GamePlay.playerStatus != PlayerStatus.deActived) {
                // Integer Random.Range excludes its maximum, so x shifts by -2 to 2 and y by 0 to
                // 2. The move time holds speed at 4 units per second, and oncomplete calls this
                // method again, looping until the player is deactivated.
                float x = currentPosition.x + Random.Range (-2, 3);
                Vector3 position = new Vector3 (x, currentPosition.y + Random.Range (0, 3), target.transform.position.z);
                float distance = Vector3.Distance (position, target.transform.position);
                float time = distance / speed;
                iTween.MoveTo (target, iTween.Hash ("position", position, "time", time, "easetype", iTween.EaseType.easeInOutSine, "oncomplete", "RotateRandomly", "oncompletetarget", gameObject));
            }
        }

    public void Update()
    {
        // If either side is deactivated, the wander tween is halted and both laser visuals are
        // hidden every frame.
        if (((Enemy)parent.GetComponent(typeof(Enemy))).enemyStatus == EnemyStatus.deActived || GamePlay.playerStatus == PlayerStatus.deActived)
        {
            iTween.Stop(target.gameObject);
            lineRenderer.enabled = false;
            roundLaser.active = false;

        }
        else
        {
            transform.LookAt(target.transform);
            timer += Time.deltaTime;
            shootTimer += Time.deltaTime;
            currentPosition = GamePlay.player.position;
            Vector3 fwd = transform.TransformDirection(Vector3.forward);
            Vector3 position = transform.position;

            // Casts 150 units along the laser's facing; the hit field is kept and later read by
            // ActiveFlashLight for the impact point.
            if (Physics.Raycast(position, fwd, out hit, 150))
            {
                if (hit.transform.tag == "shooterPlr" && timer > shootTime)
                {
                    plrHited = 1;
                    StartCoroutine(ActiveFlashLight());
                }
                if (hit.transform.GetComponent(typeof(PlayerCoverPointHealth)) != null && timer > shootTime)
                {
                    pcHited = 1;
                    playerCoverBlock = hit.transform;
                    StartCoroutine(ActiveFlashLight());
                }

            }	
        }
	}

    public IEnumerator ActiveLaser()
    {
        plrHited = 0;
        pcHited = 0;
        lineRenderer.material = laserRedMat;
        // The integer range gives a rest of 8 to 14 whole seconds before the next aim.
        int random = Random.Range(8, 15);
        yield return new WaitForSeconds(random);
       ((Enemy)parent.GetComponent (typeof(Enemy))).animator.SetBool("Idle",false);
        // Resetting timer to 0 re-arms Update's check, so another shot needs 3 more seconds on
        // target.
        timer = 0;
        roundLaser.localScale  = new Vector3 (1,1,1);
        yield return new WaitForSeconds(0.8f);
        lineRenderer.enabled = true;
        roundLaser.gameObject.SetActive(true);
        RotateRandomly();
    }

    public IEnumerator ActiveFlashLight()
    {
        // A large negative timer keeps Update's timer > shootTime check false, so no second charge
        // starts until ActiveLaser resets it.
        timer = -100000;
        iTween.Stop(target.gameObject);
        lineRenderer.material = laserBlueMat;
        iTween.ScaleTo(roundLaser.gameObject, iTween.Hash("scale", new Vector3(5, 5, 5), "time", 0.4f));
        yield return new WaitForSeconds(0.2f);
        iTween.ScaleTo(roundLaser.gameObject, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.4f));
        yield return new WaitForSeconds(0.4f);
        // An enemy killed during the charge neither fires nor re-arms.
        if (((Enemy)parent.GetComponent(typeof(Enemy))).enemyStatus == EnemyStatus.deActived) yield break;
        iTween.ScaleTo(roundLaser.gameObject, iTween.Hash("scale", new Vector3(5, 5, 5), "time", 0.4f));
        shootFlag = true;
        GamePlay.@delegate.audioSource.audio.PlayOneShot(sound_SnipperShot);
        // A cover hit takes precedence; the player is damaged only when no cover was flagged.
        if (pcHited == 1)
        {
            if (playerCoverBlock != null)
            {
                ((PlayerCoverPointHealth)playerCoverBlock.transform.GetComponent(typeof(PlayerCoverPointHealth))).DamageCover((int)reducePcAmount);
            }
        }
        else
        {
            if (plrHited == 1)
            {
                GamePlay.@delegate.ReduceHealth(reduceAmount);
                // hit.point comes from the latest raycast in Update, which is not necessarily the
                // one that triggered this charge.
                Instantiate(laserEffect, hit.point, laserEffect.localRotation);
            }
        }
       
        yield return new WaitForSeconds(0.5f);
        lineRenderer.enabled = false;
        roundLaser.gameObject.SetActive(false);
        ((Enemy)parent.GetComponent (typeof(Enemy))).animator.SetBool("Idle",true);
        // Starting ActiveLaser closes the loop: rest, then aim and wander again.
        StartCoroutine(ActiveLaser());
    }
}

using UnityEngine;

public enum EnemyStatus { run, actived, deActived }

/// <summary>
/// An enemy: ground types run to their cover point and fire at the player; enmType 0 is the sniper,
/// whose laser does the shooting.
/// </summary>
[System.Serializable]
public class Enemy : MonoBehaviour
{
    [System.NonSerialized]
    public static int availableEnemy;
    [System.NonSerialized]
    public static int topAvailableEnemy;

    public EnemyStatus enemyStatus;
    public Transform gun;
    public Animator animator;
    public NavMeshAgent agent;
    public Transform enmTargetPoint;
    public int enmType;
    public Transform neckForType2;
    public Transform bullet;
    public float bulletSpeed = 12;
    public float fireRate = 1.5f;
    private float fireTimer;
    public Transform ragdoll;

    public virtual void Update ()
    {
        if (enemyStatus == EnemyStatus.run && agent.remainingDistance < 0.01f)
        {
            enemyStatus = EnemyStatus.actived;
            gun.renderer.enabled = true;
            animator.SetBool("Run", false);
        }
        if (enemyStatus == EnemyStatus.actived && enmType != 0 && GamePlay.playerStatus == PlayerStatus.actived)
        {
            fireTimer += Time.deltaTime;
            if (fireTimer >= fireRate)
            {
                fireTimer = 0;
                // Aimed at the player with a spread, so some shots meet the cover or the protector.
                Vector3 aim = GamePlay.player.position + new Vector3(Random.Range(-1f, 1f), Random.Range(-0.8f, 0.6f), 0) - gun.position;
                Transform shot = (Transform)Instantiate(bullet, gun.position, Quaternion.LookRotation(aim));
                shot.rigidbody.velocity = aim.normalized * bulletSpeed;
            }
        }
    }

    /// <summary>
    /// hitPart 1 is a head shot. Frees the cover point, counts the kill and leaves a pushed ragdoll.
    /// </summary>
    public virtual void Die (Ray ray, int hitPart)
    {
        if (enemyStatus == EnemyStatus.deActived) return;
        enemyStatus = EnemyStatus.deActived;
        enmTargetPoint.tag = "empty";
        if (enmType == 0) topAvailableEnemy--;
        else availableEnemy--;
        EnemyManager.@delegate.CountEnemiesKilled();
        Transform body = (Transform)Instantiate(ragdoll, transform.position, transform.rotation);
        ((Ragdoll)body.GetComponent(typeof(Ragdoll))).AddForceAtPoint(ray, hitPart, enmType);
        Destroy(gameObject);
    }
}

/*
 * Keeps the player's health, firing and cover moves, and passes the state of play to Monitor
 * through shared static fields. Awake stores this instance and the player transform in statics and
 * resets the flags, so scripts such as Enemy can read the current player. Update turns
 * playerStatus into Monitor.gameStatus values and fires bullets on a timer while FireBullets
 * reports firing. ButtonPressed starts an iTween move between cover positions and handles pause,
 * resume and restart; MoveFinished runs when a move completes or is refused. SendCollisionDetails
 * gives each kind of hit object its own outcome.
 */
using UnityEngine;
using System.Collections;

public enum PlayerStatus { noStatus, actived, deActived, finishedEnm }

public enum Button { left, right, btnPaused, btnResume, btnRestart }

/// <summary>
/// Sits on the player: health, firing, cover moves, pause and restart, and what the player's bullets hit.
/// </summary>
[System.Serializable]
public class GamePlay : MonoBehaviour
{
    [System.NonSerialized]
    public static GamePlay @delegate;
    [System.NonSerialized]
    public static PlayerStatus playerStatus;
    [System.NonSerialized]
    public static Transform player;
    [System.NonSerialized]
    public static int oneTimeFlag;

    public float fullHealth = 100;
    public float health;
    public AudioSource audioSource;
    public int animationStatus;

    public Transform[] coverPositions;
    public int coverIndex;
    public Transform muzzle;
    public Transform muzzleFlash;
    public Transform playerBullet;
    public float bulletSpeed = 60;
    public float fireRate = 0.15f;
    private float fireTimer;
    public Transform playerRagdoll;

    public GUITexture leftButton;
    public GUITexture rightButton;
    public Transform pauseButton;
    public Transform indicator;
    public GUITexture botInformation;

    public virtual void Awake ()
    {
        // Static fields outlive a level load, so each new player must overwrite them here, or the
        // reset flags would carry over from the previous level.
        @delegate = this;
        player = transform;
        playerStatus = PlayerStatus.noStatus;
        oneTimeFlag = 0;
        health = fullHealth;
        MusicPlayingScript.targetMusicFlag = "game";
        Monitor.gameStatus = 0;
    }

    public virtual void Update ()
    {
        // The instruction screen actives the player; the game interface and pause button come up then.
        if (playerStatus == PlayerStatus.actived && Monitor.gameStatus == 0)
        {
            Monitor.gameStatus = 1;
            pauseButton.active = true;
        }
        if (playerStatus == PlayerStatus.finishedEnm) Monitor.gameStatus = 21;
        // oneTimeFlag must be set to 1 elsewhere; moving it on to 2 means the indicator is
        // switched on only once per level.
        if (oneTimeFlag == 1)
        {
            indicator.active = true;
            oneTimeFlag = 2;
        }
        bool firing = playerStatus == PlayerStatus.actived && FireBullets.isFired == 1;
        muzzleFlash.active = firing;
        // The timer also runs while not firing, so the first shot after the fire button goes down
        // comes at once if fireRate has passed. At 60 frames a second and fireRate 0.15, shots
        // come about one every nine or ten frames.
        fireTimer += Time.deltaTime;
        if (firing && fireTimer >= fireRate)
        {
            fireTimer = 0;
            Transform aim = Camera.main.transform;
            Transform bullet = (Transform)Instantiate(playerBullet, muzzle.position, aim.rotation);
            bullet.rigidbody.velocity = aim.forward * bulletSpeed;
            // A bullet that hits nothing is removed after 3 seconds.
            Destroy(bullet.gameObject, 3);
            MusicPlayer.@delegate.PlaySound(1);
        }
    }

    public virtual void ReduceHealth (float amount)
    {
        health -= amount;
        // Health can keep falling below zero, but the status check means only the first lethal hit
        // hides the player, spawns a ragdoll and sets gameStatus 23.
        if (health <= 0 && playerStatus != PlayerStatus.deActived)
        {
            playerStatus = PlayerStatus.deActived;
            renderer.enabled = false;
            collider.enabled = false;
            Instantiate(playerRagdoll, transform.position, transform.rotation);
            Monitor.gameStatus = 23;
        }
    }

    public virtual void ButtonPressed (Button button)
    {
        if (button == Button.left || button == Button.right)
        {
            // Left is -1 and right is +1. With two cover positions and coverIndex 0, left gives
            // -1, which is out of range, so no move happens and MoveFinished only refreshes the
            // buttons.
            int next = coverIndex + (button == Button.left ? -1 : 1);
            if (next < 0 || next >= coverPositions.Length)
            {
                MoveFinished();
                return;
            }
            coverIndex = next;
            // animationStatus stays 1 until iTween calls MoveFinished on this object at the end of
            // the half-second move.
            animationStatus = 1;
            iTween.MoveTo(gameObject, iTween.Hash("position", coverPositions[next].position, "time", 0.5f, "easetype", iTween.EaseType.easeInOutSine, "oncomplete", "MoveFinished", "oncompletetarget", gameObject));
        }
        if (button == Button.btnPaused)
        {
            // With timeScale 0, deltaTime is 0, so the fire timer here and the enemies' fire
            // timers stop while paused.
            Time.timeScale = 0;
            Monitor.gameStatus = 10;
        }
        if (button == Button.btnResume)
        {
            Time.timeScale = 1;
            Monitor.gameStatus = 1;
        }
        if (button == Button.btnRestart)
        {
            Time.timeScale = 1;
            // timeScale is global and outlives the load, so it is set back to 1 first; otherwise
            // the reloaded level would start frozen.
            Application.LoadLevel(Application.loadedLevelName);
        }
    }

    /// <summary>
    /// Shows each move button that has a cover position its way.
    /// </summary>
    public virtual void MoveFinished ()
    {
        animationStatus = 0;
        // A button is shown only if a neighbouring position exists on its side. With two
        // positions, index 0 shows right only and index 1 shows left only.
        leftButton.enabled = coverIndex > 0;
        rightButton.enabled = coverIndex < coverPositions.Length - 1;
    }

    /// <summary>
    /// Where a player bullet hit: enemy cover takes damage, an enemy or its head dies, a bot is counted.
    /// </summary>
    public virtual void SendCollisionDetails (RaycastHit hit, Ray ray)
    {
        Transform target = hit.transform;
        // Each component is checked on its own, so an object carrying several of them gets every
        // matching effect.
        EnemyCoverPointHealth cover = (EnemyCoverPointHealth)target.GetComponent(typeof(EnemyCoverPointHealth));
        if (cover != null) cover.ReduceCPHealth(hit, 1);
        HeadParent head = (HeadParent)target.GetComponent(typeof(HeadParent));
        // A head shot kills the enemy on HeadParent.parent with hitPart 1. Enemy.Die returns early
        // when it is already deActived, so a second hit is not counted twice.
        if (head != null) ((Enemy)head.parent.GetComponent(typeof(Enemy))).Die(ray, 1);
        Enemy enemy = (Enemy)target.GetComponent(typeof(Enemy));
        if (enemy != null) enemy.Die(ray, 0);
        // Bots are counted and destroyed here rather than in a Die method of their own.
        if (target.GetComponent(typeof(Bots)) != null)
        {
            EnemyManager.@delegate.CountBotsKilled();
            Destroy(target.gameObject);
        }
    }

    public virtual void DeactiveIndicator ()
    {
        indicator.active = false;
        // Enemies start spawning only after the indicator has been dismissed.
        EnemyManager.spawnEnemyFlag = 1;
    }

    public virtual IEnumerator ShowBotInformation ()
    {
        botInformation.enabled = true;
        // WaitForSeconds counts scaled time, so while the game is paused the information stays on
        // screen.
        yield return new WaitForSeconds(3);
        botInformation.enabled = false;
    }
}

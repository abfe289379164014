/*
 * Background music controller that survives scene loads. Other scripts set the static
 * targetMusicFlag. While isMusicOn is 1, Update compares the target with currentMusicFlag and
 * plays the looping clip for menu or stops it for game or airShip. It then records the flag, so
 * each change is handled only once. Button and cash sounds use the same static AudioSource through
 * PlayOneShot.
 */
using UnityEngine;

[System.Serializable]
public class MusicPlayingScript : MonoBehaviour
{
    public AudioClip bgMusic;
    public AudioClip buttonSound;
    public AudioClip cashSpentSound;

    [System.NonSerialized]
    public static AudioSource backgroungMusic;
    [System.NonSerialized]
    public static string currentMusicFlag;
    [System.NonSerialized]
    public static string targetMusicFlag;
    [System.NonSerialized]
    public static int isMusicOn;
    [System.NonSerialized]
    public static bool isCreated;  // checker

    [System.NonSerialized]
    public static MusicPlayingScript @delegate;
    
    public virtual void Awake ()
    {
        // The target is reset to menu here, so the first Update plays the music unless
        // currentMusicFlag already reads menu.
        targetMusicFlag = "menu";
        @delegate = this;

        DontDestroyOnLoad(transform.gameObject);
        // The first instance sets isCreated; every later instance is destroyed.
        if(isCreated) Destroy(transform.gameObject);
        isCreated = true;
    }
    public virtual void Start ()
    {
        isMusicOn = 1;
        // The AudioSource is only created in Start, so Update, playButtonSound and playCashSound
        // all depend on Start having run.
        backgroungMusic = gameObject.AddComponent(typeof (AudioSource)) as AudioSource;
        backgroungMusic.loop = true;
        backgroungMusic.playOnAwake = true;
        
        backgroungMusic.clip = bgMusic;
        backgroungMusic.volume = 1.0f;
        backgroungMusic.pitch = 1.0f;
        backgroungMusic.rolloffMode = AudioRolloffMode.Linear;
    }
    public virtual void Update ()
    {
        // isMusicOn is set to 1 in Start. Any other value leaves the playback as it is and leaves
        // the pending flag unhandled.
        if(isMusicOn == 1)
        {
            if(currentMusicFlag != targetMusicFlag )
            {
                if(targetMusicFlag == "menu") backgroungMusic.Play();
                if(targetMusicFlag == "game") backgroungMusic.Stop();
                if(targetMusicFlag == "airShip") backgroungMusic.Stop();
                currentMusicFlag = targetMusicFlag;
            }
        }
    }

    public virtual void playButtonSound ()
    {
        backgroungMusic.PlayOneShot(buttonSound);
    }

    public virtual void playCashSound ()
    {
        backgroungMusic.PlayOneShot(cashSpentSound);
    }
}

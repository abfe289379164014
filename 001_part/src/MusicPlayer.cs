/*
 * Keeps a single audio holder alive across scenes. The first Awake stores itself in the static
 * delegate, adds and sets up an AudioSource, and sets isCreated. Any later copy destroys itself.
 * PlaySound only responds to number 1, which plays the shoot clip.
 */
using UnityEngine;

[System.Serializable]
public class MusicPlayer : MonoBehaviour
{
    public AudioClip bgMusic;
    public AudioClip sound_Shoot;

    public AudioClip sound_metal1;
    public AudioClip sound_metal2;

    public AudioClip sound_wall;
    
    public AudioClip sound_headShot;

    public AudioClip[] sound_Blast;

    public AudioSource audioSource;

    [System.NonSerialized]
    public static MusicPlayer @delegate;
    [System.NonSerialized]
    public static bool isCreated;
    
    public virtual void Awake ()
    {
        // isCreated is static, so it outlives scene loads and stops a reloaded scene from adding a
        // second player.
        if(isCreated)
        {
            Destroy(gameObject);
        }
        else
        {
            @delegate = this;
            audioSource = gameObject.AddComponent(typeof(AudioSource)) as AudioSource;
            audioSource.volume = 1f;
            audioSource.rolloffMode = AudioRolloffMode.Linear;

            DontDestroyOnLoad(gameObject);
            isCreated = true;
        }
    }
    public virtual void PlaySound(int number)
    {
        // Any other number plays nothing.
        if(number == 1)
        {
            audio.PlayOneShot(sound_Shoot);
        }
    }

    public virtual void Update ()
    {
        
    }
}

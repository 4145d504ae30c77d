/*
 * Plays background music on one audio source and one-shot effect clips on another, so effects can
 * sound over the music. The music track is chosen by its index in GameSoundtracks.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class SoundManager : MonoBehaviour {

    public AudioClip[] GameSoundtracks;
    public AudioClip TriggerAudio, DoorAudio, WrongAudio;
    public AudioSource gameSoundtrack, gameEffects;

    // Use this for initialization
    public void Start ()
    {
    }

    /// <summary>
    /// An index past the end of the array leaves the current track playing.
    /// </summary>
    public void PlayGameSoundtrack(int index)
    {
        // Index out of bounds
        if (index >= GameSoundtracks.Length)
            return;

        // Stops what's playing
        this.gameSoundtrack.Stop();
        this.gameSoundtrack.clip = this.GameSoundtracks[index];
		this.gameSoundtrack.Play();
    }

    public void PlayTrigger()
    { 
        // PlayOneShot lets several effects overlap without replacing the source's clip.
        gameEffects.PlayOneShot(TriggerAudio);
    }

    public void PlayDoor()
    {
        gameEffects.PlayOneShot(DoorAudio);
    }
    public void PlayWrong()
    {
        gameEffects.PlayOneShot(WrongAudio);
    }
}

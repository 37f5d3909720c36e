/*
 * Awake adds two AudioSources, one for music and one for sounds, loaded from Sound/ under
 * Resources. Each has an on/off flag that stops and resumes its source.
 */
using UnityEngine;

// 声音管理: music and sounds from Resources/Sound/, silent while turned off
public class SoundManager : Singleton<SoundManager>
{
    private AudioSource musicSource;
    private AudioSource soundSource;

    private bool musicOpen = true;
    private bool soundOpen = true;

    public bool SoundOpen
    {
        get { return soundOpen; }
    }

    void Awake()
    {
        musicSource = gameObject.AddComponent<AudioSource>();
        soundSource = gameObject.AddComponent<AudioSource>();
    }

    public void PlayAudio(string audioName, bool loop = false)
    {
        // While sounds are off the call is dropped, and no clip is loaded.
        if (soundOpen == false)
        {
            return;
        }
        soundSource.clip = Resources.Load<AudioClip>("Sound/" + audioName);
        soundSource.loop = loop;
        soundSource.Play();
    }

    public void PlayMusic(string musicName, bool loop, float volume)
    {
        musicSource.clip = Resources.Load<AudioClip>("Sound/" + musicName);
        musicSource.loop = loop;
        musicSource.volume = volume;
        // While music is off, the clip and settings are still stored, so that ResumeMusic plays
        // this clip.
        if (musicOpen)
        {
            musicSource.Play();
        }
    }

    public void StopMusic()
    {
        musicOpen = false;
        musicSource.Stop();
    }

    public void StopSound()
    {
        soundOpen = false;
        soundSource.Stop();
    }

    public void ResumeMusic()
    {
        musicOpen = true;
        // Play after Stop starts the clip from the beginning.
        musicSource.Play();
    }

    public void ResumeSound()
    {
        // Only the flag changes; nothing plays until the next PlayAudio.
        soundOpen = true;
    }
}

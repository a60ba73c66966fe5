/*
 * Plays music, sound effects and UI sounds on three separate AudioSources, picking clips by name
 * from three inspector lists. Two PlayerPrefs integers act as on/off switches and default to 1:
 * "Sound" covers both effects and UI, and "Music" covers music. A value of 0 mutes the matching
 * sources and any other value sets their volume to 1. The object persists across scene loads, and
 * Awake applies the saved switches once at startup.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SoundManager : Singleton<SoundManager>
{
    public List<AudioClip> listSoundUI;
    public List<AudioClip> listSoundFx;
    public List<AudioClip> listMusic;
    public AudioSource fxSource;
    public AudioSource musicSource;
    public AudioSource uiSource;

    void Awake()
    {
        DontDestroyOnLoad(this.gameObject);
        // Awake only mutes; when a switch is on, the sources keep whatever volume they were given
        // in the scene.
        if(GetSoundPref()==0)
        {
            fxSource.volume = 0f;
            uiSource.volume = 0f;
        }
        if(GetMusicPref()==0)
        {
            musicSource.volume = 0f;
        }
    }
    public int GetSoundPref()
    {
        int val = PlayerPrefs.GetInt("Sound",1);
        return val;
    }
    public void SetSoundPref(int value)
    {
        PlayerPrefs.SetInt("Sound", value);
        if (value == 0)
        {
            fxSource.volume = 0f;
            uiSource.volume = 0f;
        }
        else
        {
            fxSource.volume = 1f;
            uiSource.volume = 1f;
        }
    }
    public int GetMusicPref()
    {
        int val = PlayerPrefs.GetInt("Music", 1);
        return val;
    }
    public void SetMusicPref(int value)
    {
        PlayerPrefs.SetInt("Music", value);
        if (value == 0)
        {
            musicSource.volume = 0f;
        }
        else
        {
            musicSource.volume = 1f;
        }
    }
    public void PlayMusic(string clipName, bool isLoop = true)
    {
        // Every clip whose name matches restarts the source, so with duplicate names the last
        // match is the one that plays. An unknown name leaves the current music untouched.
        for(int i =0; i<listMusic.Count; i++)
        {
            if (clipName == listMusic[i].name)
            {
                musicSource.clip = listMusic[i];
                musicSource.loop = isLoop;
                musicSource.Play();
            }
        }
    }
    public void StopMusic()
    {
        musicSource.Stop();
    }
    public void PlaySoundFx(string clipName)
    {
        for(int i =0;i<listSoundFx.Count; i++)
        {
            if (clipName == listSoundFx[i].name)
            {
                // PlayOneShot layers the clip over whatever fxSource is already playing instead of
                // replacing its clip, so several effects can overlap.
                fxSource.PlayOneShot(listSoundFx[i]);
            }
        }
    }
    public void StopSoundFx()
    {
        fxSource.loop = false;
        fxSource.Stop();
    }
    public void PlaySoundUI(string clipName, bool isLoop = false)
    {
        for (int i = 0; i < listSoundUI.Count; i++)
        {
            if (clipName == listSoundUI[i].name)
            {
                uiSource.clip = listSoundUI[i];
                uiSource.loop = isLoop;
                uiSource.Play();
            }
        }
    }
    public void StopSoundUI()
    {
        uiSource.loop = false; 
        uiSource.Stop();
    }
    public void StopAllSound()
    {
        fxSource.Stop();
        uiSource.Stop();
        musicSource.Stop();
    }
}

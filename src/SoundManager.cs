/*
 * Plays background music on one assigned AudioSource and one-shot effects through NGUI, and only
 * starts music when NGUI's sound volume is above zero. Instance finds the scene's SoundManager on
 * first use and caches it.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    private static SoundManager _instance = null;

    public static SoundManager Instance
    {
        get
        {
            // The search runs only while the cache is null, so this returns null if no
            // SoundManager is found.
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(SoundManager)) as SoundManager;
            }

            return _instance;
        }
    }

    [SerializeField]
    private AudioSource _audio;
    
    [SerializeField]
    private AudioClip _bgm;

    [SerializeField]
    private AudioClip _no;
    [SerializeField]
    private AudioClip _dart;
    [SerializeField]
    private AudioClip _win;
    [SerializeField]
    private AudioClip _lose;
    [SerializeField]
    private AudioClip _warning;

    public void playBGM()
    {
        // A volume of 0 or less pauses music instead of starting it, so resumeBGM can later
        // continue from the same spot.
        if (NGUITools.soundVolume <= 0)
        {
            _audio.Pause();
            return;
        }

        // Music that is already playing is left running rather than restarted from the beginning.
        if (_audio.isPlaying)
        {
            return;
        }

        _audio.clip = _bgm;
        _audio.Play();
    }

    public void stopBGM()
    {
        _audio.Stop();
    }

    public void pauseBGM()
    {
        _audio.Pause();
    }

    public void resumeBGM()
    {
        _audio.UnPause();
    }
    
    public void playSound(SoundID soundID)
    {
        AudioClip clip = null;

        switch (soundID)
        {
            case SoundID.NONE:
                break;
            case SoundID.NO:
                clip = _no;
                break;
            case SoundID.DART:
                clip = _dart;
                break;
            case SoundID.WIN:
                clip = _win;
                break;
            case SoundID.LOSE:
                clip = _lose;
                break;
            case SoundID.WARNING:
                clip = _warning;
                break;
            default:
                break;
        }

        // NONE, unlisted IDs and unassigned clips all leave clip null, so nothing is played.
        if (clip != null)
        {
            NGUITools.PlaySound(clip);
        }
    }
}

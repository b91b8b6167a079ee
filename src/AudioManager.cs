/*
 * Plays sound effects through the AudioSource on this object and pauses or resumes a separate
 * background source. Other scripts read the public clips and pass them to PlayOneShot.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Vision.Gameplay;

[RequireComponent(typeof(AudioSource))]
public class AudioManager : MonoBehaviour
{
    private AudioSource audioSource;
    public AudioSource bkgSource;
    public AudioClip bkgClip;
    public AudioClip winClip;
    public AudioClip loseClip;
    public AudioClip missedShotClip;
    public AudioClip readyClip, setClip, bamClip, btnClip, finalWin, winShot;

    private void Start()
    {
        // Set in Start, so PlayOneShot works only after this object has started.
        audioSource = GetComponent<AudioSource>();
    }

    public void PlayBKGMusic()
    {
        // UnPause resumes from the point where StopBKGMusic paused it, rather than restarting the
        // clip.
        bkgSource.UnPause();
    }

    public void StopBKGMusic()
    {
        bkgSource.Pause();
    }

    public void PlayOneShot(AudioClip clip)
    {
        audioSource.PlayOneShot(clip);
    }
}

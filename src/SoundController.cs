/*
 * Plays sound clips through two AudioSources, one for effects and one for background. Clips are
 * picked from ArrAudio by AudioKey value. A single Instance, found on first use, survives scene
 * loads.
 */
using System;
using UnityEngine;

public enum AudioKey
{
    Tap,// 0

}
public class SoundController : MonoBehaviour
{
    //Object Instance//
    private static SoundController _instance;
    //Object Instance//
    
    //Array//
    public AudioClip[] ArrAudio;
    //Array//
    
    public AudioSource BackGroudAudio;
    public AudioSource AudioController;
    public bool AllowSound;
    /// <summary>
    /// Finds the scene object on first use and keeps it; FindObjectOfType gives null if none
    /// exists.
    /// </summary>
    public static SoundController Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<SoundController>();
            }

            return _instance;
        }
    }
    
    void Start()
    {
        // The object is kept across scene loads until Destroygame removes it.
        DontDestroyOnLoad(gameObject);

        AllowSound = true;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void Destroygame()
    {
        Destroy(gameObject);
    }

    public void PlayAudio(AudioKey Key)
    {
        // The enum's number is the array index, so ArrAudio must list clips in AudioKey order,
        // with Tap as element 0.
        AudioController.clip = ArrAudio[(int)Key];
        AudioController.Play();
    }

    public void StopAudio()
    {
        AudioController.Stop();
    }

    public void PlayBackGroundAudio(AudioKey Key)
    {
        // AllowSound gates only background playback; PlayAudio ignores it.
        if (AllowSound)
        {
            BackGroudAudio.clip = ArrAudio[(int)Key];
            BackGroudAudio.Play();
        }
    }

    public void StopBackGroundAudio()
    {
        BackGroudAudio.Stop();
    }
}

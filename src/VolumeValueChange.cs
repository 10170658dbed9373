/*
 * Drives music volume from a slider. Start finds the AudioSource on the object tagged music and
 * restores the slider from the saved check value once SetVolume has run, else from static slidval;
 * SetVolume writes each value to slidval, PlayerPrefs and that source.
 */
using UnityEngine;
using UnityEngine.UI;

public class VolumeValueChange : MonoBehaviour
{
    public static float slidval = 1;
    public Slider slide;
    public AudioSource audioSrc;
    GameObject musicAudioObj;
    float musicVolume = 1f;
    // Use this for initialization
    void Start()
    {
        musicAudioObj = GameObject.FindGameObjectWithTag("music");
        audioSrc = musicAudioObj.GetComponent<AudioSource>();
        if (PlayerPrefs.GetInt("once") == 1)
        {
            slide.value = PlayerPrefs.GetFloat("check");
        }
        else
        {
            slide.value = slidval;
        }
    }
    public void SetVolume(float vol)
    {
        musicVolume = vol;
        slidval = musicVolume;
        PlayerPrefs.SetFloat("check", slidval);
        PlayerPrefs.SetInt("once", 1);
        audioSrc.volume = musicVolume;
    }
}

/*
 * Keeps a sound volume in a static that other scripts read, saves it to PlayerPrefs and applies it
 * to this AudioSource.
 */
using UnityEngine;
using UnityEngine.UI;

public class othersound : MonoBehaviour
{
    public static float slidval = 1f;
    public Slider slide1;
    AudioSource audioSrc;
    private float musicVolume = 1f;
    void Start()
    {
        audioSrc = GetComponent<AudioSource>();
        // "onces" marks that a volume was saved; on the first run the slider starts at 1.
        if (PlayerPrefs.GetInt("onces") == 1)
        {
            slide1.value = PlayerPrefs.GetFloat("sound");
        }
        else
        {
            slide1.value = 1;
        }
    }

    // Update is called once per frame
    void Update()
    {
        audioSrc.volume = musicVolume;
    }
    public void SetVolume(float vol)
    {
        // Sets the shared static and saves the value with the saved flag.
        musicVolume = vol; slidval = musicVolume;
        PlayerPrefs.SetFloat("sound", slidval);
        PlayerPrefs.SetInt("onces", 1);
    }
}

using UnityEngine;

public class BGMusicScript : MonoBehaviour
{

	static BGMusicScript instance = null; // Yeh class ka ek instance hoga jo dosre scripts is variable se use krenge

	public static BGMusicScript Instance // Possible instance property ko return krenga
	{
		get { return instance; }
	}

	/// <summary>
	/// The first instance survives scene loads and any later copy destroys itself, so only one
	/// music player ever plays.
	/// </summary>
	void Awake()
	{
		if (instance != null && instance != this) // Yeh dekhta hy ke koi instance tau nahi bna howa jab current scene load hota hy
		{
			Destroy(this.gameObject); // Agar instance already gameManager ke is gameObject me rhna tau skip krdo
			return;
		}
		else // lakin agr instance nahi hy tau
		{
			instance = this; // pahle current gameObject ko assign kr do
			DontDestroyOnLoad(this.gameObject); // Ab isko beech me na destroy kro
		}
	}
	public void play()
	{
		// A value of exactly 0 leaves the mute state unchanged.
		if (VolumeValueChange.slidval < 0)
			GetComponent<AudioSource>().mute = true;
		else if (VolumeValueChange.slidval > 0)
			GetComponent<AudioSource>().mute = false;

	}
	/// <summary>
	/// This only unmutes and never mutes.
	/// </summary>
	public void playhome()
	{
		if (VolumeValueChange.slidval > 0)
			GetComponent<AudioSource>().mute = false;

	}
}

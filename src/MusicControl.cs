/*
 * Plays named UI sounds through the pooled SoundPlay at musicVolume, and stays silent whenever
 * GameData.isSoundOn is not 1.
 */
using UnityEngine;

public class MusicControl : MonoBehaviour
{
	public static MusicControl instance;
	[Range(0, 1)]
	public float musicVolume;
	public SoundPlay sPlay;
	public AudioClip ui_click;

	void Awake()
	{
		instance = this;
	}

	public enum soundName
	{
		ui_click,
	}

	public void playSound(soundName name)
	{
		if (GameData.isSoundOn == 1)
		{
			switch (name)
			{
				case soundName.ui_click:
					sPlay.playSound(ui_click, musicVolume);
					break;
			}
		}
	}
}

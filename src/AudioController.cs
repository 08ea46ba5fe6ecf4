using UnityEngine;
using System.Collections.Generic;

public enum AudioName { effect_BtnChooseLevel, effect_BtnGo, effect_ConsumeMoney, effect_CountNum, effect_UnlockCar, effect_UpgradeValue, music_Menu }

/// <summary>
/// The scene's sounds, one source per AudioName. Effects play only while soundFlag is 1, music
/// only while musicFlag is 1.
/// </summary>
public class AudioController : MonoBehaviour {
	public static AudioController adCtl;
	static List<AudioSource> paused = new List<AudioSource>();

	public AudioSource effect_BtnChooseLevel;
	public AudioSource effect_BtnGo;
	public AudioSource effect_ConsumeMoney;
	public AudioSource effect_CountNum;
	public AudioSource effect_UnlockCar;
	public AudioSource effect_UpgradeValue;
	public AudioSource music_Menu;

	// Each scene's sounds start at the stored volumes, with none paused.
	void Awake(){
		adCtl = this;
		paused.Clear();
		setEffectVolume(PlayerPrefs.GetInt("soundVal", 100)/100f);
		setMusicVolume(PlayerPrefs.GetInt("musicVal", 100)/100f);
	}

	static AudioSource Source(AudioName name){
		return (AudioSource)typeof(AudioController).GetField(name.ToString()).GetValue(adCtl);
	}

	static AudioSource[] Effects(){
		return new AudioSource[]{adCtl.effect_BtnChooseLevel, adCtl.effect_BtnGo, adCtl.effect_ConsumeMoney, adCtl.effect_CountNum, adCtl.effect_UnlockCar, adCtl.effect_UpgradeValue};
	}

	public static void playSound(AudioName name){
		if(GlobalInf.soundFlag == 1){
			Source(name).Play();
		}
	}

	public static void stopSound(AudioName name){
		Source(name).Stop();
	}

	public static void playMusic(AudioName name){
		if(GlobalInf.musicFlag == 1 && !Source(name).isPlaying){
			Source(name).Play();
		}
	}

	public static void pauseSounds(){
		foreach(AudioSource s in Effects()){
			if(s.isPlaying){
				s.Pause();
				paused.Add(s);
			}
		}
	}

	// Play goes on from where a paused source stopped.
	public static void resumeSounds(){
		foreach(AudioSource s in paused){
			s.Play();
		}
		paused.Clear();
	}

	public static void setEffectVolume(float v){
		foreach(AudioSource s in Effects()){
			s.volume = v;
		}
	}

	public static void setMusicVolume(float v){
		adCtl.music_Menu.volume = v;
	}
}

/*
 * Exposes play and stop calls for the start sequence's audio sources. Each call does nothing
 * unless GlobalInf.soundFlag is 1.
 */
using UnityEngine;

public class StartAnimiAudio : MonoBehaviour {
	public AudioSource acc;
	public AudioSource acc1;
	public AudioSource brake;
	public AudioSource btnGo;
	public AudioSource strach;
	public AudioSource word;
	public AudioSource drive;
	
	public void PlayAcc(){
		if(GlobalInf.soundFlag == 1){
			acc.Play();
		}
	}
	public void StopAcc(){
		// Stopping is gated too. A clip started while sound was on keeps playing if soundFlag
		// changes before StopAcc is called.
		if(GlobalInf.soundFlag == 1){
			acc.Stop();
		}
	}
	
	public void PlayAcc1(){
		if(GlobalInf.soundFlag == 1){
			acc1.Play();
		}
	}
	public void StopAcc1(){
		if(GlobalInf.soundFlag == 1){
			acc1.Stop();
		}
	}
	
	public void PlayBrake(){
		if(GlobalInf.soundFlag == 1){
			brake.Play();
		}
	}
	
	public void PlayBtnGO(){
		if(GlobalInf.soundFlag == 1){
			btnGo.Play();
		}
	}
	
	public void PlayDrive(){
		if(GlobalInf.soundFlag == 1){
			drive.Play();
		}
	}
	
	public void StopDrive(){
		if(GlobalInf.soundFlag == 1){
			drive.Stop();
		}
	}
	
	public void PlayStrach(){
		if(GlobalInf.soundFlag == 1){
			strach.Play();
		}
	}
	public void StopStrach(){
		if(GlobalInf.soundFlag == 1){
			strach.Stop();
		}
	}
	
	/// <summary>
	/// Play3D plays the word source, and it has no matching stop method.
	/// </summary>
	public void Play3D(){
		if(GlobalInf.soundFlag == 1){
			word.Play();
		}
	}
}

/*
 * Plays sound effects by rotating through 20 AudioSources, so overlapping sounds don't cut each
 * other off until a source is reused 20 plays later. Start reads the sound preference once and
 * gathers the sources from sc0 to sc19 in order. Each public Play method passes its clip, a lowest
 * pitch and a volume to PlayClip. Because the preference is read only in Start, a later change to
 * it does not affect an instance that is already running.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoundsManager : MonoBehaviour {
	public Transform sc0;
	public Transform sc1;
	public Transform sc2;
	public Transform sc3;
	public Transform sc4;
	public Transform sc5;
	public Transform sc6;
	public Transform sc7;
	public Transform sc8;
	public Transform sc9;

	public Transform sc10;
	public Transform sc11;
	public Transform sc12;
	public Transform sc13;
	public Transform sc14;
	public Transform sc15;
	public Transform sc16;
	public Transform sc17;
	public Transform sc18;
	public Transform sc19;

	public AudioClip bird0;
	public AudioClip bird1;
	public AudioClip bird2;
	public AudioClip dogBark;
	public AudioClip dogLaughter;
	public AudioClip dogPain;
	public AudioClip gunReload;
	public AudioClip shot;
	public AudioClip menuClick;
	public AudioClip menuClickLock;

	private int asIndex = 0;
	private List<AudioSource> asList = new List<AudioSource>();

	/// <summary>
	/// When this is false, every PlayClip call returns early and plays nothing.
	/// </summary>
	private bool canPlaySounds = true;

	void Start(){
		canPlaySounds = GamePrefs.CanPlaySounds();

		asList.Add(sc0.GetComponent<AudioSource>());
		asList.Add(sc1.GetComponent<AudioSource>());
		asList.Add(sc2.GetComponent<AudioSource>());
		asList.Add(sc3.GetComponent<AudioSource>());
		asList.Add(sc4.GetComponent<AudioSource>());
		asList.Add(sc5.GetComponent<AudioSource>());
		asList.Add(sc6.GetComponent<AudioSource>());
		asList.Add(sc7.GetComponent<AudioSource>());
		asList.Add(sc8.GetComponent<AudioSource>());
		asList.Add(sc9.GetComponent<AudioSource>());

		asList.Add(sc10.GetComponent<AudioSource>());
		asList.Add(sc11.GetComponent<AudioSource>());
		asList.Add(sc12.GetComponent<AudioSource>());
		asList.Add(sc13.GetComponent<AudioSource>());
		asList.Add(sc14.GetComponent<AudioSource>());
		asList.Add(sc15.GetComponent<AudioSource>());
		asList.Add(sc16.GetComponent<AudioSource>());
		asList.Add(sc17.GetComponent<AudioSource>());
		asList.Add(sc18.GetComponent<AudioSource>());
		asList.Add(sc19.GetComponent<AudioSource>());
	}

	void Update(){
	}

	private void PlayClip(AudioClip clip, float pitch = 1.0f, float volume = 1.0f){
		if(!canPlaySounds)
			return;
		AudioSource p_source = null;

		// The index advances before use, so the first sound goes to source 1. After 19 it wraps to
		// 0, so the sequence runs 18, 19, 0, 1.
		asIndex++;
		if(asIndex>19)
			asIndex = 0;
		
		p_source = asList[asIndex];
		// Reusing a source replaces whatever clip it was still playing.
		p_source.clip = clip;
		// The pitch is random between the given lower bound and 1, so 0.8 gives a small random
		// drop and 1 always gives normal pitch.
		p_source.pitch = UnityEngine.Random.Range(pitch,1f);
		p_source.volume = volume;
		p_source.Play();

	}

	public void PlayBird(){
		// The integer overload of Range excludes 3, so each of the three bird clips is equally
		// likely.
		int r = UnityEngine.Random.Range(0,3);
		switch(r){
			case 0:
				PlayClip(bird0,0.8f,8f);
				break;
			case 1:
				PlayClip(bird1,0.8f,8f);
				break;
			case 2:
				PlayClip(bird2,0.8f,8f);
				break;
		}
	}
	public void PlayDogBark(){
		PlayClip(dogBark,0.8f,1f);
	}
	public void PlayDogLaughter(){
		PlayClip(dogLaughter,1f,1f);
	}
	public void PlayDogHit(){
		PlayClip(dogPain,0.8f,1f);
	}
	public void PlayGunReload(){
		PlayClip(gunReload,0.8f,1f);
	}
	public void PlayShot(){
		PlayClip(shot,0.8f,0.35f);
	}
	public void PlayMenuClick(){
		PlayClip(menuClick,0.8f,1f);
	}
	public void PlayMenuLock(){
		PlayClip(menuClickLock,0.8f,1f);
	}
	
}

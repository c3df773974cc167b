/*
 * Tracks player health and reports it to the object tagged mainControll through SendMessage. Each
 * frame, health regenerates toward its starting value until the player dies. Continuous damage
 * schedules a repeating request for mainControll to start damage fading, while
 * fcPlayereDamageContinous and fcDamagePlayerOnce subtract the stored playerDamageValue and play a
 * hurt sound. Once health drops to zero or below, playerDead is set, regeneration and new damage
 * starts stop, and mainControll is told. Health can be saved and loaded per level and checkpoint
 * through PlayerPrefs.
 */
using UnityEngine;
using System;

public class myPlayer : MonoBehaviour 
{
	public int invokeCancled;

	public float health;
	public float originalHealth;

	public float healthRecoveryRate = 1f;

	public float playerDamageValue;
	public int hurtType;

	public GameObject mainControll;
	
	public AudioSource painAudioSource;
	
	public AudioSource coughtAudioSource;
	
	public AudioSource[] chokeAudioSource = new AudioSource[0];

	public PlayAudio fallDeathAudioSource;

	public int playerDead;
	public int playerState;

	void Start ()
	{
		mainControll = GameObject.FindGameObjectWithTag("mainControll");

		// The inspector value of health at Start becomes the regeneration cap.
		originalHealth = health;
		mainControll.SendMessage("fcFadeOriginalPlayerHealth", originalHealth);
	}

	void Update ()
	{
		if(health < originalHealth && playerDead == 0) {
			// MoveTowards never passes the target, e.g. health 50, rate 1, deltaTime 0.02 gives
			// 50.02.
			health = Mathf.MoveTowards(health, originalHealth, healthRecoveryRate*Time.deltaTime);
			mainControll.SendMessage("fcFadePlayerHealth", health);
		}
	}
	
	public void fcSethealthRecoveryRate(float _rate) 
	{
		healthRecoveryRate = _rate;
	}

	void fcStartDamageContinous( Vector2 _damage ) 
	{
		if(playerDead == 0) {// is not dead already
			playerDamageValue = _damage.x;

			// With _damage (5, 2), each hit deals 5 and fcRandomFade first runs after 3 seconds,
			// then every 2 seconds.
			InvokeRepeating("fcRandomFade", 3f, _damage.y);
			invokeCancled = 0;
		}
	}

	void fcStopDamageFadingContinous() 
	{
		invokeCancled = 1;
		CancelInvoke("fcRandomFade");
		// The argument-free call cancels every pending Invoke on this behaviour, not only
		// fcRandomFade.
		CancelInvoke();
	}

	void fcDamagePlayerOnce() 
	{
		fcHurtType(hurtType);
		playerDamage(playerDamageValue);
	}

	void fcStartPlayerDamageOnce( float _damage ) 
	{
		if(playerDead == 0) {// is not dead already
			playerDamageValue = _damage;
			mainControll.SendMessage("fcStartPlayerHurtDamage");
		}
	}

	void fcPlayereDamageContinous() 
	{
		playerDamage(playerDamageValue);
		fcHurtType(hurtType);
	}

	void fcRandomFade() 
	{
		if(playerDead == 0) {// is not dead already
			mainControll.SendMessage("fcStartDamageFadingContinous");
		}
	}

	public void playerDamage( float _damage ) 
	{
		health = health - _damage;

		if(health <= 0) {
			playerDead = 1;
			mainControll.SendMessage("fcPlayerIsDead", playerDead);
			CancelInvoke("fcRandomFade");
			// Making the rigidbody kinematic stops physics from moving the dead player.
			GetComponent<Rigidbody>().isKinematic = true;
		}
	}

	void fcHealthRegenerate () 
	{
	}

	void fcPlayerEnd () 
	{
	}

	void fcSetHurtType( int _type ) 
	{
		hurtType = _type;
	}

	public void fcHurtType( int _type ) 
	{
		hurtType = _type;

		if(hurtType == 0) {
			if(!painAudioSource.isPlaying) painAudioSource.Play();
		} else if(hurtType == 1) {
			// Integer Random.Range excludes its upper bound, so with three sources the index is 0,
			// 1 or 2.
			chokeAudioSource[Mathf.RoundToInt(UnityEngine.Random.Range(0, chokeAudioSource.Length))].Play();
		} else if(hurtType == 2) {
			if(!coughtAudioSource.isPlaying) coughtAudioSource.Play();
		} else if(hurtType == 3) {

		} else if(hurtType == 4) {
			fallDeathAudioSource.enableAudio();
		}
	}





	void fcSaveGame( string _point ) 
	{
		PlayerPrefs.SetFloat(Application.loadedLevelName + _point + "PlayerHealth", health);
	}
	
	void fcLoadGame( string _point ) 
	{
		// Falls back to 100 when nothing was saved under this level and point key.
		health = PlayerPrefs.GetFloat(Application.loadedLevelName + _point + "PlayerHealth", 100f);
	}
}

/*
 * Holds the prefabs, textures, font, audio source and clips set in the Inspector, and exposes the
 * latest awakened instance through a static field so other scripts reach them without a reference.
 */
using UnityEngine;


public class ResourceClass : MonoBehaviour {
	
	/// <summary>
	/// Set in Awake, so reads from Start or later see it; if several instances exist, the last one
	/// to wake wins.
	/// </summary>
	public static ResourceClass instance;
	
	public GameObject homePlanet;
	public GameObject shield; 
	public GameObject explode; 
	
	public Texture levelIcon;
	public Texture coinIcon;
	public Texture blackBg; 
	public Texture shieldIcon; 
	public Texture miniaturiseIcon; 
	public Texture timeFreezeIcon; 
	public Texture nukeIcon; 
	public Texture crosshairs; 
	public Texture gameOverIcon; 
	public Texture startButton; 
	public Texture statsButton; 
	public Texture powerupButton; 
	public Texture title; 
	public Texture whiteBg; 
	public Texture arkLogo; 
	public Font fontType; 
	public Texture padlockIcon; 
	public Texture xpBarEmpty; 
	public Texture xpBar; 
	public Texture shopBackboard; 
	public Texture visor; 
	public Texture visorBg; 
	public Texture asteroidTouchIcon; 
	public Texture comboIcon; 
	public Texture gameLogo; 
	
	
	/// <summary>
	/// Shared audio source that other scripts call PlayOneShot on with the clips below.
	/// </summary>
	public AudioSource source;
	
	public AudioClip select;
	public AudioClip laser; 
	public AudioClip missedLaser; 
	public AudioClip gameOver; 
	public AudioClip countdown;
	public AudioClip startGame; 
	public AudioClip purchase;
	public AudioClip forcefieldSound; 
	public AudioClip levelUpSound; 
	public AudioClip companyLogoIntro; 

    
	// Use this for initialization
	void Awake () {
		instance = this; 
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

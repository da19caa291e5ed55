using UnityEngine;

public class MusicAndSoundManagerScript : MonoBehaviour {
	
	/***********************
	 * Description:
	 * 
	 * Add any music or sound onto the game scene can be call back to execute event. 
	 * Onto the OnMouseOver and OnMouseExit and OnTouchButton event in script use.
	 * Because of this script just for to control Main Menu Scene. So we add object into game at GameSettings Prefabs. 
	 ***********************/
	
	/******
	 * music is background sound. Any Scene can can be call back, But we only set onto MainMenu Scene.
	 */
	private MusicSource[] music;

	/******
	 * sound is excet scene display sound. Every scene is different sound. Onto the every scene for to add prefabs.
	 */
	private SoundSource[] sound;


	/******
	 * We prepare two list for to managerment button music volume. When user turn off button sound, We can change every button sound volume.
	 */
	public GameObject[] button_Music;

	private GameObject[] _button_Music;

	/******
	 * Come from bottom below, We show different button list. 
	 */
	public MusicSource background_Sound;// setting in gamesettings prefab.
	
	public SoundSource Type_Sound;// setting in gamesettings prefab.
	
	public SoundSource AchievementButton_Sound;// setting in gamesettings prefab.
	
	
	public SoundSource Equip_Character;// setting in gamesettings prefab.
	
	public SoundSource Equip_Weapon;// setting in gamesettings prefab.
	
	public SoundSource Upgrade;// setting in gamesettings prefab.
	
	public SoundSource enterPrompt;// setting in gamesettings prefab.
	
	public SoundSource cancelPrompt;// setting in gamesettings prefab.
	
	public SoundSource copter_DownSound;// setting in gamesettings prefab.
	
	public SoundSource getAchievement;// setting in gamesettings prefab.
	
	public SoundSource buttonInvalid;// setting in gamesettings prefab.

	public SoundSource menu_press;// setting in gamesettings prefab.
	
	/***********
	 * Other Actions
	 ***********/
	
	/**
	 * BackGround Sound 
	 */
	public void turnOnBackGround(){
		if(background_Sound != null && UIDatabaseScript.getSoundStatus() == 1){
			
			
			background_Sound.volume = 1;
			
			
		}
	}

	
	public void turnOffTypeSound(){
		if(Type_Sound != null){
			// Stops the clip outright rather than muting it, and does this whatever the sound
			// setting is.
			Type_Sound.gameObject.GetComponent<AudioSource>().audio.Stop();
		}
	}

	
	public void turnOnTypeSound(){
		if(Type_Sound != null && 
		    UIDatabaseScript.getSoundStatus() == 1)
		    Type_Sound.Play();
	}
	

	public void turnOnButtonInvalid_Sound(){
		if(buttonInvalid != null && UIDatabaseScript.getSoundStatus() == 1)
		    buttonInvalid.Play();
	}
	
	// only MainMenu
	public void turnOnAchievementButton_Sound(){
		if(AchievementButton_Sound != null && UIDatabaseScript.getSoundStatus() == 1){
			AchievementButton_Sound.Play();
		}
	}

	/*****
	 * Depending which buy product executed function.
	 */
	public void turnOnEquipCharacter(){
		if(Equip_Character != null && 
			UIDatabaseScript.getSoundStatus() == 1)
			Equip_Character.Play();
		
	}


	public void turnOnMenu_Press_Sound(){
		if(menu_press != null && 
			UIDatabaseScript.getSoundStatus() == 1){
			// Plays only when the sound status is 1; any other value keeps menu sounds silent.
			Debug.Log("hahahhahahaha");
			menu_press.Play();
		}
	}
	
	/*****
	 * Depending which buy product executed function.
	 */
	public void turnOnEquipWeapon(){
		if(Equip_Weapon != null && 
			UIDatabaseScript.getSoundStatus() == 1)
			Equip_Weapon.Play();
	}
	
	
	/*****
	 * Depending which buy product executed function.
	 */
	public void turnOnUpgradeSound(){
		if(Upgrade != null && 
			UIDatabaseScript.getSoundStatus() == 1)
			Upgrade.Play();
	}
	
	
	public void turnOnCopterDownSound(){
		if(copter_DownSound != null && 
			UIDatabaseScript.getSoundStatus() == 1)
			copter_DownSound.Play();
	}
	
	
	
	public void turnOnGetAchievementSound(){
		if(getAchievement != null && 
			UIDatabaseScript.getSoundStatus() == 1)
			getAchievement.Play();
	}
	
	public void turnOnEnterPrompt(){
		if(enterPrompt != null && 
			UIDatabaseScript.getSoundStatus() == 1)
			enterPrompt.Play();
	}
	
	
	public void turnOffCancelPrompt(){
		if(cancelPrompt != null && 
			UIDatabaseScript.getSoundStatus() == 1)
			cancelPrompt.Play();
	}
	
	
	
	
	/***********
	 * Setters *
	 ***********/
	public void turnOffOrTurnOnPerSound(int value){

		UIDatabaseScript.setSoundStatus(value);

	}

	public void turnOffOrTurnOnPerMusic(int value){

		UIDatabaseScript.setMusicStatus(value);

	}

	private void turnOffOrTurnOn_ButtonSound(int value){

		// Volumes are written as the int value, so 1 means full volume and 0 mutes each button's
		// hover and click sounds.
		if(button_Music == null) return;
		foreach(GameObject button in button_Music){
			ButtonSound[] buttonSounds = button.GetComponentsInChildren<ButtonSound>();
			foreach(ButtonSound buttonSound in buttonSounds){
				buttonSound.hoverAudioVolume = value;
				buttonSound.clickAudioVolume = value;
			}
		}
	}
	
	private void turnOffOrTurnOn_Music(int value){
		if(music == null || music.Length == 0) return;
		foreach(MusicSource musicSource in music){
			Debug.Log("music = " + musicSource.name + " value =  " + value);
			musicSource.volume = value;
		}
	}
	
	private void turnOffOrTurnOn_Sound(int value){
		if(sound == null || sound.Length == 0) return;
		foreach(SoundSource soundSource in sound){
			Debug.Log("turnOffOrTurnOn_Sound = " + soundSource.name);
			soundSource.volume = value;
		}
	}
	
	private void addSoundAndMusic(ref AudioSource[] soundAndMusic,AudioClip audioClip,ref AudioSource audioSource,
	                              bool isLoop,bool playOnAwake){
		if(audioClip != null){
			audioSource = gameObject.AddComponent<AudioSource>();
			audioSource.loop = isLoop;
			audioSource.clip = audioClip;
			audioSource.playOnAwake = playOnAwake;
			
			// Grows the array by one each call; for example 2 sources become a new array of 3 with
			// the new source last.
			int n = 0;
			AudioSource[] sounds = null;
			if(soundAndMusic != null ){
				n = soundAndMusic.Length;
				
				sounds = soundAndMusic;
			}
			
			soundAndMusic = new AudioSource[n + 1];
			// sounds.Length is read before the null check, so the condition relies on && order
			// only when sounds is not null.
			for(int i=0;i<soundAndMusic.Length - 1 && sounds.Length != 0 && sounds != null;i++){
				soundAndMusic[i] = sounds[i];
			}
			
			soundAndMusic[soundAndMusic.Length - 1] = audioSource;
		}
	}
	
	private void addSound(SoundSource soundSource){
		if(soundSource == null) return;
		int n = 0;
		SoundSource[] sounds = null;
		if(soundSource != null && sound != null ){
			n = sound.Length;
			
			sounds = sound;
		}
		
		// Same grow-by-one copy as addSoundAndMusic; each call allocates a new array, so
		// registering n sounds costs n copies.
		sound = new SoundSource[n + 1];
		for(int i=0;i<sound.Length - 1 && sounds.Length != 0 && sounds != null;i++){
			sound[i] = sounds[i];
		}
		
		sound[sound.Length - 1] = soundSource;
	}
	
	private void addMusic(MusicSource musicSource){
		if(musicSource == null) return;

		int n = 0;
		MusicSource[] sounds = null;
		if(musicSource != null && music != null ){
			Debug.Log("audioClip = " + musicSource.name);
			n = music.Length;
			
			sounds = music;
		}
		
		music = new MusicSource[n + 1];
		for(int i=0;i<music.Length - 1 && sounds.Length != 0 && sounds != null;i++){
			music[i] = sounds[i];
		}
		
		music[music.Length - 1] = musicSource;
	}
	
	public void UpdateMusic(){
		turnOffOrTurnOnPerMusic(UIDatabaseScript.getMusicStatus());
	}
	
	public void UpdateSound(){
		turnOffOrTurnOnPerSound(UIDatabaseScript.getSoundStatus());
	}

	/*******************
	 * Object Lifetime *
	 *******************/
	void init(){
		// Sources must be registered before UpdateMusic and UpdateSound so the stored settings
		// reach them.
		addMusic(background_Sound);
		
		addSound(Type_Sound);
		

		addSound(Equip_Character);
		
		
		addSound(Equip_Weapon);
		
		addSound(Upgrade);
		
		addSound(enterPrompt);
		
		addSound(cancelPrompt);
		
		addSound(copter_DownSound);
		
		addSound(getAchievement);
		
		// Background volume is raised only when sound status is 1; UpdateMusic then applies the
		// music status.
		turnOnBackGround();

		UpdateMusic();

		UpdateSound();
	}

	void Awake () {
		init();
	}
}

/*
 * Creates one AudioSource per assigned clip on this object and plays them on request by integer
 * code, gated by the global StaticVariables.soundsEnabled flag. Awake builds every source, so
 * playMusic, playButtonClickSound and stopWalkingSound can be called only after this object has
 * woken. Each clip has its own source, so different clips can sound together, while one clip
 * normally doesn't overlap itself. Start sets Time.timeScale to 1, resuming normal game time if
 * something had frozen it.
 */
using UnityEngine;


public class AudioScript : MonoBehaviour {
	
	public AudioClip HowlingClip;
	public AudioClip DeerDeathClip;
	public AudioClip bgMusic;
	public AudioClip tigerAttackClip;
	public AudioClip CrocodileAttackClip;
	public AudioClip LevelCompleteClip;
	public AudioClip LevelFailClip;
	public AudioClip eatingClip;
	public AudioClip buttonClick;
	public AudioClip tigerDeathClip;
	public AudioClip smallAttackClip;
	public AudioClip runClip;
	public AudioClip waterSplashClip;
	public AudioClip HorseDeathClip;
	public AudioClip ZebraDeathClip;
	public AudioClip ElephantClip;
	public AudioClip crashClip;
	

	private AudioSource HowlingSource;
	private AudioSource DeerDeathSource;
	private AudioSource HorseDeathSource;
	private AudioSource ZebraDeathSource;
	private AudioSource bgMusicAudioSource;
	private AudioSource tigerAttackSource;
	private AudioSource CrocodileAttackSource;
	private AudioSource LevelCompleteSource;
	private AudioSource LevelFailSource;
	private AudioSource eatingSource;
	private AudioSource buttonClickSource;
	private AudioSource tigerDeathSource;
	private AudioSource smallAttackSource;
	private AudioSource runSource;
	private AudioSource crashSource;
	private AudioSource waterSplashSource;
	private AudioSource ElephantSource;
	
	void Start()
	{
		Time.timeScale = 1;	
	}
	
	/// <summary>
	/// Each call adds a new AudioSource component to this GameObject. The clip, loop flag,
	/// play-on-awake flag and volume are copied onto it as given.
	/// </summary>
	AudioSource getAudioSource(AudioClip clip, bool loop, bool playAwake, float vol)
	{
		AudioSource source = (AudioSource)gameObject.AddComponent("AudioSource");
		source.clip = clip;
		source.loop = loop;
		source.playOnAwake = playAwake;
		source.volume = vol;
		return source;
	}
	
	void Awake()
	{
		// Only background music loops. Volumes differ per sound, e.g. eating and music at 0.5 and
		// running at 0.1, so footsteps stay quiet under the rest.
		bgMusicAudioSource = getAudioSource(bgMusic, true, true, 0.5f);
		tigerAttackSource = getAudioSource(tigerAttackClip, false, false, 1f);
		CrocodileAttackSource = getAudioSource(CrocodileAttackClip, false, false, 3f);
		LevelCompleteSource = getAudioSource(LevelCompleteClip, false, false, 1f);
		LevelFailSource = getAudioSource(LevelFailClip, false, false, 1f);
		eatingSource = getAudioSource(eatingClip, false, false, 0.5f);		
		tigerDeathSource = getAudioSource(tigerDeathClip, false, false, 1f);
		smallAttackSource = getAudioSource(smallAttackClip, false, false, 1f);
		runSource = getAudioSource(runClip, false, false, 0.1f);
		crashSource = getAudioSource(crashClip, false, false, 1f);
		waterSplashSource = getAudioSource(waterSplashClip, false, false, 1f);
		HowlingSource=getAudioSource(HowlingClip,false,false,1f);
		ElephantSource=getAudioSource(ElephantClip,false,false,1f);
		DeerDeathSource = getAudioSource(DeerDeathClip, false, false, 1f);
		HorseDeathSource = getAudioSource(HorseDeathClip, false, false, 1f);
		ZebraDeathSource=getAudioSource(ZebraDeathClip,false,false,1f);
		buttonClickSource = getAudioSource(buttonClick, false, false, 1f);
	}
	
	/// <summary>
	/// Codes map to sources as follows: 0 tiger attack, 1 crocodile, 2 eating, 3 level complete, 4
	/// level fail, 5 tiger death, 6 small attack, 7 run, 8 water splash, 9 crash, 11 howling, 12
	/// deer, 13 elephant, 14 horse, 15 zebra, -1 background music. A code with no branch, such as
	/// 10, does nothing. Most branches skip Play while the source is already sounding, so repeated
	/// calls don't restart the clip.
	/// </summary>
	public void playMusic(int soundCode)
	{
		if(StaticVariables.soundsEnabled){
			if(soundCode==0)
			{
				if(!tigerAttackSource.isPlaying)
				{
					tigerAttackSource.Play();
				}
			}
			else if(soundCode==1)
			{
				if(!CrocodileAttackSource.isPlaying)
				{
					CrocodileAttackSource.Play();
				}
			}
			// win
			else if(soundCode==3)
			{
				if(!LevelCompleteSource.isPlaying)
				{
					LevelCompleteSource.Play();
				}
			}
			// lose
			else if(soundCode==4)
			{
				if(!LevelFailSource.isPlaying)
				{
					LevelFailSource.Play();	
				}
			}
			else if(soundCode==2)
			{
				// Eating has no isPlaying check, so every call restarts the clip from the
				// beginning.
				eatingSource.Play();
			}
			else if(soundCode==-1)
			{
				// Calling -1 while music is already playing restarts it from the start.
				bgMusicAudioSource.Play ();
			}
			// tiger animation
			else if(soundCode==5)
			{
				if(!tigerDeathSource.isPlaying)
				{
					tigerDeathSource.Play();
				}
			}
			else if(soundCode==6)
			{
				if(!smallAttackSource.isPlaying)
				{
					smallAttackSource.Play();
				}
			}
			//boy run
			else if(soundCode==7)
			{
				if(!runSource.isPlaying)
				{
					runSource.Play();
				}
			}
			
			else if(soundCode==8)
			{
				if(!waterSplashSource.isPlaying)
				{
					waterSplashSource.Play();
				}
			}
			
			// car crash
			else if(soundCode==9)
			{
				if(!crashSource.isPlaying)
				{
					crashSource.Play();
				}
			}
			
			//Howling
			
			else if(soundCode==11)
			{
				if(!HowlingSource.isPlaying)
				{
					HowlingSource.Play();
				}
			}
			
			//Deer_Death
			
			else if(soundCode==12)
			{
				if(!DeerDeathSource.isPlaying)
				{
					DeerDeathSource.Play();
				}
			}
			
			else if(soundCode==14)
			{
				if(!HorseDeathSource.isPlaying)
				{
					HorseDeathSource.Play();
				}
			}
			
			else if(soundCode==15)
			{
				if(!ZebraDeathSource.isPlaying)
				{
					ZebraDeathSource.Play();
				}
			}
			
			else if(soundCode==13)
			{
				if(!ElephantSource.isPlaying)
				{
					ElephantSource.Play();
				}
			}
		}
		else
		{
			// With sounds disabled, only -2 has an effect: it stops the music. Every other code is
			// ignored, and -2 does nothing while sounds are enabled.
			if(soundCode==-2)
			{
				bgMusicAudioSource.Stop();
			}
		}
		
	}
	
	public void playButtonClickSound()
	{
		if(StaticVariables.soundsEnabled){
			// No isPlaying check here, so rapid clicks each restart the click sound.
			buttonClickSource.Play();
		}
	}
	
	public void stopWalkingSound()
	{
		// These stops ignore the soundsEnabled flag. Stopping a silent source has no effect.
		tigerAttackSource.Stop();
		runSource.Stop();
	}
				
}

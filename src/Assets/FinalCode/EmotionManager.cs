/*
 * Drives two timed effects from a 0–100 emotion score. One is a face-light flare with flickering
 * intensity and a dimming overlay; the other is volume ducking, which eases the music and
 * environment sounds toward targets. AddScore averages in each new score and calls Flare when the
 * average passes emotionThreshold; Flare picks the light and sound, and Update animates them every
 * frame. The Duck methods only set a start volume, a delta and a duration, and Update interpolates
 * from these while isDucking is not "NULL". Start must run before any ducking, because it captures
 * each environment sound's base volume.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class EmotionManager : MonoBehaviour
{
	public AudioSource musicForDucking;
	/// <summary>
	/// "NULL" means no ramp is running; the Duck methods set "DUCKIN" or "DUCKOUT", and Update only
	/// compares against "NULL".
	/// </summary>
	public string isDucking = "NULL";
	public float duckINDuration = 0.5f;
	public float duckOUTDuration = 2f;
	public float duckStartTime = 0.5f;
	public float duckDuration = 0.5f;
	public float currentDeltaVolume = 1f;
	public float currentStartVolume = 1f;
	public Light[] lightFACE;
	public int whichLight;
	public Light chosenFlareLight;
	public bool isFlaring;
	public float faceStart = 0.25f;
	public float directionStart = 0.125f;
	public float monitorStart = 2f;
	public float flareStartTime;
	public CanvasGroup dullScreen;
	public float flareDuration = 3f;
	public float baseFlareDuration = 3f;
	public float flareDelay = 1f;
	public float flickerScalar = 100f;
	public float flickerRatio = 0.75f;
	public int emotionThreshold = 50;
	public float flickerDelta = 0.5f;
	public AudioSource[] lightSound;
	public AudioSource chosenLightSound;
	public float emotionScore = 50f;
	/// <summary>
	/// Time of the last accepted flare; Flare refuses another until 60 seconds have passed.
	/// </summary>
	private float lastTriggered;
	public AudioSource[] environmentSounds;
	public SoundMemory[] environmentSoundMemories;
	public float soundFXdelta;
	public float soundFXstart;
	public float soundFXtracker = 1f;
	public RawImage reflectionImage;

	public void Start()
	{
		// Backdating by 60 seconds lets the very first Flare pass the cooldown check.
		this.lastTriggered = Time.time - 60f;
		// Holds 20 slots, so environmentSounds may hold at most 20 entries, and each needs a
		// SoundMemory component.
		this.environmentSoundMemories = new SoundMemory[20];
		for (int i = 0; i < this.environmentSounds.Length; i++)
		{
			this.environmentSoundMemories[i] = (SoundMemory)this.environmentSounds[i].GetComponent(typeof(SoundMemory));
			// Ducking multiplies this remembered volume rather than the live one, so repeated
			// ramps don't compound.
			this.environmentSoundMemories[i].initialVolume = this.environmentSounds[i].volume;
		}

		float aspectRatio = Camera.main.aspect;
		Vignetting vignette = (Vignetting)this.GetComponent(typeof(Vignetting));
		// Narrower screens get a lighter vignette: 4:3 (1.33) takes this branch and 16:9 (1.78)
		// takes the other.
		if (aspectRatio < 1.5f)
		{
			vignette.intensity = 3.5f;
			vignette.chromaticAberration = 2;
		}
		else
		{
			vignette.intensity = 4.25f;
			vignette.chromaticAberration = 2.5f;
		}
	}

	public void Flare()
	{
		if (Time.time - this.lastTriggered >= 60f)
		{
			this.lastTriggered = Time.time;
			// An interrupted flare has its light reset to the resting intensity before the new
			// light is chosen.
			if (this.isFlaring)
			{
				this.chosenFlareLight.intensity = faceStart;
			}

			this.chosenFlareLight = this.lightFACE[this.whichLight];
			this.chosenLightSound = this.lightSound[this.whichLight];
			this.chosenFlareLight.intensity = faceStart;
			this.chosenFlareLight.gameObject.SetActive(true);
			// Stepping 1 or 2 and then wrapping mod 3 always lands on a different one of the first
			// three lights, e.g. 2 + 2 = 4 → 1. lightFACE and lightSound therefore need at least
			// three entries.
			if (UnityEngine.Random.Range(0f, 1f) > 0.5f)
			{
				this.whichLight++;
			}
			else
			{
				this.whichLight++;
				this.whichLight++;
			}

			this.whichLight %= 3;
			this.isFlaring = true;
			this.dullScreen.gameObject.SetActive(true);
			this.flareStartTime = Time.time;
			// Delayed by flareDelay so the sound starts when Update begins the flicker.
			this.chosenLightSound.PlayDelayed(this.flareDelay);
		}
	}

	public void Update()
	{
		if (this.isFlaring)
		{
			float delta = Time.time - this.flareStartTime;
			if (delta > this.flareDuration)
			{
				this.isFlaring = false;
				this.dullScreen.gameObject.SetActive(false);
				chosenFlareLight.intensity = faceStart;
				chosenFlareLight.gameObject.SetActive(false);
			}
			else if (delta > this.flareDelay)
			{
				delta -= this.flareDelay;
				// Runs from 1 down to 0 over the part of the flare after the delay.
				float scale = 1f - delta / (flareDuration - flareDelay);
				// sin²((1.8·scale)²) is about 0.01 at scale 1, peaks at 1 near scale 0.7 and
				// reaches 0 at scale 0, giving a swell and decay.
				float flickering = Mathf.Sin(scale * 1.8f * scale * 1.8f) * Mathf.Sin(scale * 1.8f * scale * 1.8f);
				// A fast flicker factor between flickerRatio and 1; with 0.75 the envelope loses
				// at most a quarter.
				flickering *= flickerRatio + (1 - flickerRatio) * Mathf.Sin(Time.time * flickerScalar) * Mathf.Sin(Time.time * flickerScalar);
				this.chosenFlareLight.intensity = faceStart + flickering * flickerDelta;
				// Overlay alpha is 0 at both ends and peaks at 0.35 halfway through.
				float dullAmount = Mathf.Abs(Mathf.Sin(scale * Mathf.PI));
				this.dullScreen.alpha = dullAmount * 0.35f;
			}
		}

		if (this.isDucking != "NULL")
		{
			float timeElapsing = Time.time - this.duckStartTime;
			// When the ramp ends, the volumes keep the values written on the last frame.
			if (timeElapsing > this.duckDuration)
			{
				this.isDucking = "NULL";
			}
			else
			{
				// An ease-out sine followed by smoothstep maps elapsed time to 0..1, so the final
				// volume is start + delta, the target.
				float x = Mathf.Sin(timeElapsing / duckDuration * Mathf.PI * 0.5f);
				float scale = x * x * (3 - 2 * x);
				musicForDucking.volume = Mathf.Min(scale, 1f) * this.currentDeltaVolume + this.currentStartVolume;
				// Environment sounds scale their remembered volume by a separate factor that runs
				// from soundFXstart to soundFXstart + soundFXdelta.
				float beep = Mathf.Min(scale, 1f) * this.soundFXdelta + this.soundFXstart;
				for (int i = 0; i < this.environmentSounds.Length; i++)
				{
					this.environmentSounds[i].volume = this.environmentSoundMemories[i].initialVolume * beep;
				}
			}
		}
	}

	public void AddScore(float score)
	{
		// An equal-weight running average: 50 followed by a score of 70 gives 60, which exceeds
		// the default threshold of 50.
		this.emotionScore = (this.emotionScore + score) / 2;
		if (this.emotionScore > this.emotionThreshold)
		{
			// These are changed even when Flare's cooldown rejects the call, so a flare already in
			// progress picks up the new timing. The flicker phase after the delay always lasts
			// baseFlareDuration.
			this.flareDelay = UnityEngine.Random.Range(1f, 2f);
			this.flareDuration = this.baseFlareDuration + this.flareDelay;
			this.Flare();
		}
	}

	public void DuckAudio()
	{
		// Music falls to 0 over duckINDuration, and environment sounds fall from soundFXtracker
		// times their base volume to 0.
		soundFXstart = soundFXtracker;
		soundFXdelta = -soundFXtracker;
		this.currentStartVolume = musicForDucking.volume;
		this.currentDeltaVolume = -musicForDucking.volume;
		this.duckStartTime = Time.time;
		this.duckDuration = this.duckINDuration;
		this.isDucking = "DUCKIN";
	}

	public void DuckOut()
	{
		soundFXstart = 0;
		soundFXdelta = 1f;
		this.currentStartVolume = musicForDucking.volume;
		// The music target follows the score (e.g. 50 → 0.5), and anything under 0.15 goes to
		// silence; environment sounds rise from 0 to full.
		float target = this.emotionScore / 100;
		if (target < 0.15f)
		{
			target = 0;
		}

		this.currentDeltaVolume = target - musicForDucking.volume;
		this.duckStartTime = Time.time;
		this.duckDuration = this.duckOUTDuration;
		this.isDucking = "DUCKOUT";
	}

	public void DuckOut(float target)
	{
		soundFXstart = 0;
		soundFXdelta = 1f;
		this.currentStartVolume = musicForDucking.volume;
		this.currentDeltaVolume = target - musicForDucking.volume;
		this.duckStartTime = Time.time;
		this.duckDuration = this.duckOUTDuration;
		this.isDucking = "DUCKOUT";
	}

	public void DuckTo(float target)
	{
		// Environment sounds hold at their base volume (factor 1 throughout), so only the music
		// moves.
		soundFXstart = 1f;
		soundFXdelta = 0;
		this.currentStartVolume = musicForDucking.volume;
		this.currentDeltaVolume = target - musicForDucking.volume;
		this.duckStartTime = Time.time;
		this.duckDuration = this.duckOUTDuration;
		this.isDucking = "DUCKOUT";
	}

	public void Main()
	{
	}
}

/*
 * Applies stored graphics and audio settings to the object it sits on. Start caches six
 * image-effect components from that object, reads the saved volume, and applies both the volume
 * and the effects. updateEffects and updateVolume can be called again to reapply them.
 */
using System;
using UnityEngine;

[Serializable]
public class settingsManager : MonoBehaviour
{
	/// <summary>
	/// Cached in Start; null when the object lacks the component, which updateEffects checks for.
	/// </summary>
	private DepthOfFieldScatter dofEffect;

	private FastBloom bloomEffect;

	private SunShafts shaftEffect;

	private ContrastStretchEffect contrastEffect;

	private ScreenOverlay vignetteEffect;

	private NoiseAndGrain grainEffect;

	private float volumeSet;

	public virtual void Start()
	{
		dofEffect = (DepthOfFieldScatter)GetComponent(typeof(DepthOfFieldScatter));
		bloomEffect = (FastBloom)GetComponent(typeof(FastBloom));
		shaftEffect = (SunShafts)GetComponent(typeof(SunShafts));
		contrastEffect = (ContrastStretchEffect)GetComponent(typeof(ContrastStretchEffect));
		vignetteEffect = (ScreenOverlay)GetComponent(typeof(ScreenOverlay));
		grainEffect = (NoiseAndGrain)GetComponent(typeof(NoiseAndGrain));
		volumeSet = PlayerPrefs.GetFloat("volumeSet");
		if (typeof(AudioListener) != null)
		{
			updateVolume(volumeSet);
		}
		updateEffects();
	}

	public virtual void Update()
	{
	}

	public virtual void updateEffects()
	{
		// Every setting uses 0 to mean on, and GetInt returns 0 for a missing key, so all effects
		// and shadows start enabled before any setting is saved.
		if (PlayerPrefs.GetInt("shadowSet") == 0)
		{
			int qualityLevel = QualitySettings.GetQualityLevel();
			if (qualityLevel == 0)
			{
				QualitySettings.shadowDistance = 0f;
			}
			if (qualityLevel == 1)
			{
				QualitySettings.shadowDistance = 0f;
			}
			if (qualityLevel == 2)
			{
				QualitySettings.shadowDistance = 30f;
			}
			if (qualityLevel == 3)
			{
				QualitySettings.shadowDistance = 40f;
			}
			if (qualityLevel == 4)
			{
				QualitySettings.shadowDistance = 70f;
			}
			if (qualityLevel == 5)
			{
				QualitySettings.shadowDistance = 200f;
			}
			QualitySettings.shadowDistance = 120f;
		}
		else
		{
			// Any nonzero shadow setting turns shadows off by setting their distance to 0.
			QualitySettings.shadowDistance = 0f;
		}
		// Each effect is toggled only if its component was found at Start; a missing one is
		// skipped.
		if (dofEffect != null)
		{
			if (PlayerPrefs.GetInt("dofSet") == 0)
			{
				dofEffect.enabled = true;
			}
			else
			{
				dofEffect.enabled = false;
			}
		}
		if (bloomEffect != null)
		{
			if (PlayerPrefs.GetInt("bloomSet") == 0)
			{
				bloomEffect.enabled = true;
			}
			else
			{
				bloomEffect.enabled = false;
			}
		}
		if (shaftEffect != null)
		{
			if (PlayerPrefs.GetInt("sunshaftSet") == 0)
			{
				shaftEffect.enabled = true;
			}
			else
			{
				shaftEffect.enabled = false;
			}
		}
		if (contrastEffect != null)
		{
			if (PlayerPrefs.GetInt("contrastSet") == 0)
			{
				contrastEffect.enabled = true;
			}
			else
			{
				contrastEffect.enabled = false;
			}
		}
		if (vignetteEffect != null)
		{
			if (PlayerPrefs.GetInt("vignetteSet") == 0)
			{
				vignetteEffect.enabled = true;
			}
			else
			{
				vignetteEffect.enabled = false;
			}
		}
		if (grainEffect != null)
		{
			if (PlayerPrefs.GetInt("grainSet") == 0)
			{
				grainEffect.enabled = true;
			}
			else
			{
				grainEffect.enabled = false;
			}
		}
	}

	public virtual void updateVolume(float volumePos)
	{
		// Maps the stored value linearly: -0.225 gives 0, 0 gives 0.5, and 0.225 gives 0.45 ×
		// 2.2222 = 1.0.
		AudioListener.volume = (volumePos + 0.225f) * 2.22222233f;
	}
}

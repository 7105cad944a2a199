using UnityEngine;
using System;

// procedural jetpack engine: a looped rumble (low-passed noise over a hum) that swells and rises in pitch while on
public class ComplexSound : MonoBehaviour
{
	const int SampleRate = 22050;
	const float HumFrequency = 55f;
	const float SpoolRate = 4f;

	Func<bool> IsOn;
	AudioSource azz;
	float level;

	public static ComplexSound Create(Func<bool> isOn)
	{
		ComplexSound cs = new GameObject("ComplexSound.Create();").AddComponent<ComplexSound>();
		cs.IsOn = isOn;
		cs.azz = cs.gameObject.AddComponent<AudioSource>();
		cs.azz.clip = MakeRumble();
		cs.azz.loop = true;
		cs.azz.volume = 0f;
		cs.azz.Play();
		return cs;
	}

	static AudioClip MakeRumble()
	{
		float[] data = new float[SampleRate];
		float lowpass = 0f;
		for (int i = 0; i < data.Length; i++)
		{
			lowpass += (UnityEngine.Random.Range(-1f, 1f) - lowpass) * 0.1f;
			data[i] = 0.8f * lowpass + 0.2f * Mathf.Sin(2f * Mathf.PI * HumFrequency * i / SampleRate);
		}
		AudioClip clip = AudioClip.Create("ComplexSound", data.Length, 1, SampleRate, false);
		clip.SetData(data, 0);
		return clip;
	}

	void Update()
	{
		level = Mathf.MoveTowards(level, IsOn() ? 1f : 0f, SpoolRate * Time.deltaTime);
		azz.volume = level * SETTINGS.ENGVolume;
		azz.pitch = 0.7f + 0.5f * level;
	}
}

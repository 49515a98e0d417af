/*
 * Writes a sine tone for each ear straight into the audio buffer: the left at baseFrequency −
 * difference/2 and the right at baseFrequency + difference/2, which gives 4 and 6 Hz with the
 * defaults. Frequencies and gain are applied again on every callback, so changes to the public
 * fields take effect on the next buffer. The sample rate is fixed at 48000 per second.
 */
using UnityEngine;
using System;

public class BinauralBeat : MonoBehaviour
{
	class Sine
	{
		double increment;
		double phase;
		public double gain;
		public Sine(double frequency, double sampling_frequency, double gain)
		{
			SetFrequency(frequency, sampling_frequency);
			this.gain = gain;
		}
		public double GetNextData()
		{
			if(phase > Math.PI * 2)
			{
				phase = 0;
			}
			phase += increment;
			return gain * Math.Sin(phase);
		}
		public void SetFrequency(double frequency, double sampling_frequency)
		{
			// Phase step per sample; at 48000 samples per second a 4 Hz tone advances about
			// 0.00052 radians per sample.
			increment = frequency * 2 * Math.PI / sampling_frequency;
		}
	}
	Sine left, right;
	public double baseFrequency = 5, gain = .05;
	public float difference = 2;
	double sampling_frequency = 48000;

	void Awake()
	{
		left = new Sine(baseFrequency - difference / 2, sampling_frequency, gain);
		right = new Sine(baseFrequency + difference / 2, sampling_frequency, gain);
	}
	void OnAudioFilterRead(float[] data, int channels)
	{
		left.SetFrequency(baseFrequency - difference / 2, sampling_frequency);
		right.SetFrequency(baseFrequency + difference / 2, sampling_frequency);
		left.gain = gain;
		right.gain = gain;
		// Samples are interleaved, so channel 0 gets the left tone and channel 1 the right; any
		// further channels keep the values they arrived with.
		for (int i = 0; i < data.Length; i += channels)
		{
			data[i] = (float)left.GetNextData();
			if (channels >= 2)
			{
				data[i + 1] = (float)right.GetNextData();
			}
		}
	}
}

/*
 * Narration asset that plays one clip as a one-shot on the shared audio source and shows its text
 * in the UI.
 */
using UnityEngine;

[CreateAssetMenu]
public class Narration : NarrationBase
{
    public AudioClip sound;
    [TextArea]
    public string text;

    public override void Play()
	{
		Source.PlayOneShot(sound);
		UIManager.Text = text;
	}
}

/*
 * Serializable clip-and-text pair used inside narration assets; Play sends the clip to the main
 * audio source and the text to the UI.
 */
using System;
using UnityEngine;

[Serializable]
public class NarrationElement
{
    public AudioClip clip;
    [TextArea]
    public string text;

    public void Play()
    {
        AudioSourceHelper.main.PlayOneShot(clip);
        UIManager.Text = text;
    }
}

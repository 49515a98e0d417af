/*
 * Narration that plays only on its first Play after the asset is enabled; later calls leave the
 * sound and the text untouched.
 */
using UnityEngine;

[CreateAssetMenu]
public class TutorialNarration : Narration
{
    bool used;
    void OnEnable()
    {
        used = false;
    }

    public override void Play()
    {
        if (!used)
        {
            base.Play();
            used = true;
        }
    }
}

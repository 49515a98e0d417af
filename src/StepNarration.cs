/*
 * Narration asset that plays its steps in order, one per Play call, and plays nothing once all of
 * them are used.
 */
using UnityEngine;

[CreateAssetMenu]
public class StepNarration : NarrationBase
{
    [SerializeField] NarrationElement[] steps;
    int currentStep = 0;

    void OnEnable()
    {
        // The counter lives on the shared asset, so it restarts only when the asset is enabled.
        currentStep = 0;
    }

    public override void Play()
    {
        if (currentStep < steps.Length)
        {
            steps[currentStep].Play();
            currentStep++;
        }
    }
}

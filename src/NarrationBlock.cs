using UnityEngine;

public class NarrationBlock : SequenceBlock
{
    [SerializeField] NarrationBase narration;
    [SerializeField] bool skippable = true;
    public override void BlockStart()
    {
        narration.Play();
    }

    public override void BlockUpdate()
    {
        // Stops the shared source on every exit, which also cuts any other sound playing on it.
        if (!AudioSourceHelper.main.isPlaying || (skippable && Input.GetKeyDown(KeyCode.Space)))
        {
            AudioSourceHelper.main.Stop();
            EndBlock();
        }
    }
}

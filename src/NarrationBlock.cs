using UnityEngine;

public class NarrationBlock : SequenceBlock
{
    [SerializeField] NarrationBase narration;
    [SerializeField] bool skippable = true;
    int startFrame;
    public override void BlockStart()
    {
        narration.Play();
        startFrame = Time.frameCount;
    }

    public override void BlockUpdate()
    {
        // Waits out the frame of the play call, as isPlaying updates in the next one. Stops the
        // shared source on every exit, which also cuts any other sound playing on it.
        if (Time.frameCount > startFrame && (!AudioSourceHelper.main.isPlaying || (skippable && Input.GetKeyDown(KeyCode.Space))))
        {
            AudioSourceHelper.main.Stop();
            EndBlock();
        }
    }
}

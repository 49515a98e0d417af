/*
 * Sequence step that plays a clip on its source and either finishes at once or, with waitForEnd,
 * finishes once the source falls silent.
 */
using UnityEngine;

public class AudioBlock : SequenceBlock
{
    [SerializeField] AudioClip clip;
    [SerializeField] AudioSource audioSource;
    [SerializeField] bool waitForEnd;
    public override void BlockStart()
    {
        audioSource.PlayOneShot(clip);
        if(!waitForEnd)
        {
            EndBlock();
        }
    }

    public override void BlockUpdate()
    {
        if(!audioSource.isPlaying)
        {
            EndBlock();
        }
    }
}

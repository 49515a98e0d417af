/*
 * Base for the steps of a Sequence: the sequence starts a block with a finish callback, and the
 * block calls EndBlock once when it is done.
 */
using UnityEngine;
using System;

public abstract class SequenceBlock : MonoBehaviour
{
    Action onFinish;

    public void BlockStart(Action onFinish)
    {
        // Stored before the override runs, so a block can call EndBlock from inside BlockStart.
        this.onFinish = onFinish;
        BlockStart();
    }
    public virtual void BlockStart() { }
    public virtual void BlockUpdate() { }
    protected void EndBlock()
    {
        onFinish();
        onFinish = null;
    }
}

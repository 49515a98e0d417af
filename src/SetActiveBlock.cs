/*
 * Sequence step that sets the target's active state and finishes within the same call.
 */
using UnityEngine;

public class SetActiveBlock : SequenceBlock
{
    [SerializeField] GameObject target;
    [SerializeField] bool active;

    public override void BlockStart()
    {
        target.SetActive(active);
        EndBlock();
    }
}

/*
 * Sequence step that finishes on the frame its key is pressed, the Up Arrow by default.
 */
using UnityEngine;

public class WaitForInputBlock : SequenceBlock
{
    [SerializeField] KeyCode key = KeyCode.UpArrow;
    public override void BlockUpdate()
    {
        if(Input.GetKeyDown(key))
        {
            EndBlock();
        }
    }
}

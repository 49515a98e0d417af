/*
 * Runs the SequenceBlock components on this object one at a time, in GetComponents order, starting
 * at startWith. Each block is started with NextBlock as its finish callback and updated every
 * frame until it calls EndBlock.
 */
using UnityEngine;

public class Sequence : MonoBehaviour
{
    [SerializeField] int startWith;
    SequenceBlock[] blocks;
    int current;
    public SequenceBlock CurrentBlock
    {
        get
        {
            if (current < blocks.Length)
            {
                return blocks[current];
            }
            return null;
        }
    }

    void Awake()
    {
        blocks = GetComponents<SequenceBlock>();
    }

    void Start()
    {
        // startWith must index an existing block, or CurrentBlock is null here.
        current = startWith;
        CurrentBlock.BlockStart(NextBlock);
    }

    void Update()
    {
        if (CurrentBlock != null)
        {
            CurrentBlock.BlockUpdate();
        }
    }

    void NextBlock()
    {
        // Past the last block, CurrentBlock becomes null and the sequence stops updating.
        current++;
        if (CurrentBlock != null)
        {
            CurrentBlock.BlockStart(NextBlock);
        }
    }
}

/*
 * Base for narration assets that share the tagged main audio source; PlayAndWait runs a narration
 * to its end, and NarrateAndDo runs a callback after it.
 */
using UnityEngine;
using System.Collections;
using System;

public abstract class NarrationBase : ScriptableObject
{
    protected static AudioSource Source
    {
        get
        {
            return AudioSourceHelper.main;
        }
    }

    public abstract void Play();

    public virtual IEnumerator PlayAndWait()
    {
        Play();
        // Waits one frame so the clip started by Play counts as playing. It then waits while
        // anything at all plays on the shared source, and Space stops all of it.
        yield return null;
        while (Source.isPlaying)
        {
            if (Input.GetKeyDown(KeyCode.Space))
            {
                Source.Stop();
                break;
            }
            yield return null;
        }
    }

	public static void NarrateAndDo(MonoBehaviour other, NarrationBase narration, Action onFinish)
	{
		// The coroutine runs on the given behaviour, so deactivating or destroying that object
		// stops it before onFinish runs.
		other.StartCoroutine(NarrateAndDo(narration, onFinish));
	}

	static IEnumerator NarrateAndDo(NarrationBase narration, Action onFinish)
	{
		yield return narration.PlayAndWait();
		onFinish();
	}
}

/*
 * Each Play picks one variant uniformly at random and plays it.
 */
using UnityEngine;

[CreateAssetMenu]
public class RandomNarration : NarrationBase
{
    [SerializeField]
    private NarrationElement[] variants;

    public override void Play()
	{
        this.variants.GetRandom().Play();
	}
}

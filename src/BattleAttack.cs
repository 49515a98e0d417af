/*
 * Runs a timed attack: while enabled, a looping 0-to-1 timer is read through a curve to give a
 * strength. That strength is shown in the UI and drives the beat's pitch. Pressing Space locks it
 * in, silences the beat, plays a punch at that volume and a narration picked by the damage, and
 * then damages the monster. OnEnable must reset the state before each attack, because the
 * locked-in flag is never cleared elsewhere.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class BattleAttack : MonoBehaviour
{
	[SerializeField]
	private float minFrequency = 30f;
	[SerializeField]
	private float maxFrequency = 600f;

	[SerializeField]
	private float speed = 1f;

	[SerializeField]
	private BinauralBeat beat;
	[SerializeField]
	private AnimationCurve curve;

	[SerializeField]
	private int maxDamage = 10;

	[SerializeField]
	private NarrationBase[] punchStrengthNarration;

	[SerializeField]
	private AudioClip punchSound;

	private AudioSource audioSource;


	private float time;


	public float currentStrength { get; private set; }

	private bool waitingForAttack;

	private void Awake()
	{
		audioSource = GetComponent<AudioSource>();
	}

	private void OnEnable()
	{
		time = 0;
		currentStrength = 0;
		beat.enabled = true;
		waitingForAttack = true;
	}

	private void Update()
	{

		currentStrength = curve.Evaluate(time);

		if (waitingForAttack)
		{
			UIManager.SetAttackStrength(currentStrength);
		}

		// With the defaults, a strength of 0.5 gives 30 + 0.5 * 570 = 315.
		beat.baseFrequency = minFrequency + currentStrength * (maxFrequency - minFrequency);



		if (waitingForAttack && Input.GetKeyDown(KeyCode.Space))
		{
			StartCoroutine(DoDamage());
			// DoDamage runs to its first yield before this return, so it uses this frame's
			// strength, and the timer stays put for this frame.
			return;
		}
		time += Time.deltaTime * speed;
		// The timer wraps instead of clamping, so at speed 1 the sweep repeats about once a
		// second.
		if (time >= 1)
		{
			time = 0;
		}
	}

	private IEnumerator DoDamage()
	{
		UIManager.SetAttackStrength(0);
		waitingForAttack = false;
		beat.enabled = false;

		// The curve may leave 0..1, so strength is clamped. With 0.74 and 10 max damage, the 7.4
		// rounds to 7.
		var floatDamage = Mathf.Clamp01(currentStrength) * maxDamage;
		var damage = Mathf.RoundToInt(floatDamage);

		int strength;

		// Full damage always picks the last narration.
		if (damage == maxDamage)
		{
			strength = punchStrengthNarration.Length - 1;
		}
		else
		{
			// The index is capped at the last entry. With 7.4 damage of 10 and 4 narrations,
			// 7.4 / 10 * 3 = 2.22 rounds to index 2.
			strength = Mathf.Min(Mathf.RoundToInt(floatDamage / maxDamage * (punchStrengthNarration.Length - 1)), punchStrengthNarration.Length - 1);
		}

		audioSource.PlayOneShot(punchSound, Mathf.Clamp01(currentStrength));

		var damageNarration = punchStrengthNarration[strength];

		yield return damageNarration.PlayAndWait();

		Singleton<BattleController>.Instance.DamageMonster(damage);

	}
}

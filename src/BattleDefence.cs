/*
 * Runs a set number of dodge turns each time the component is enabled. Each turn picks a random
 * direction, with diagonals optional. It may also reverse the turn, and then the opposite input is
 * the one required. A cue plays from a point offset in that direction, and the code waits up to
 * the deadline for input. Matching input plays a success sound; anything else damages the player.
 * Between turns, current is NONE. After the last turn the UI is cleared and the battle returns to
 * menu mode.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class BattleDefence : MonoBehaviour
{

	[SerializeField]
	private float radius = 3f;

	[SerializeField]
	private AudioSource directionAudio;

	[SerializeField]
	private AudioClip successSound;
	[SerializeField]
	private AudioClip failSound;
	[SerializeField]
	private AudioClip basicAttaskSound;
	[SerializeField]
	private AudioClip reverseAttackSound;

	[SerializeField]
	private float inputDeadline = 1f;
	[SerializeField]
	private bool enableDiagonals;
	[SerializeField]
	private bool enableReverse;
	[SerializeField]
	private float timeBetweenTurns = 2f;
	[SerializeField]
	private int amountOfTurns = 4;

	private int turnsLeft;

	private AudioSource audioSource;
	private Direction current;

	private bool reverse;
	private bool InTurn => current != Direction.NONE;

	/// <summary>
	/// In a reversed turn, a cue from one side asks for the opposite side.
	/// </summary>
	private Direction DesiredDirection => reverse ? current.Opposite() : current;

	private void Awake()
	{
		audioSource = GetComponent<AudioSource>();
	}

	private void OnEnable()
	{
		StartCoroutine(BeginDefenceCycle());
	}

	private IEnumerator BeginDefenceCycle()
	{

		turnsLeft = amountOfTurns;

		while (turnsLeft > 0)
		{
			yield return BeginTurn();
			turnsLeft--;
			// The pause also follows the last turn, so menu mode comes timeBetweenTurns after the
			// final result.
			yield return new WaitForSeconds(timeBetweenTurns);
		}

		UIManager.SetDirection(Direction.NONE, false);
		Singleton<BattleController>.Instance.SetMenuMode();

	}

	private IEnumerator BeginTurn()
	{

		current = enableDiagonals ? DirectionExtention.advancedDirecitons.GetRandom() : DirectionExtention.basicDirecitons.GetRandom();

		reverse = enableReverse ? Random.value > 0.5f : false;

		UIManager.SetDirection(current, reverse);

		// The cue is moved radius units from this object along the chosen direction.
		directionAudio.transform.position = transform.position + current.GetVector(radius);
		directionAudio.PlayOneShot(reverse ? reverseAttackSound : basicAttaskSound);

		Debug.LogFormat("{0}{1}", current, reverse ? " reverse" : string.Empty);

		yield return WaitForInput();

	}

	private IEnumerator WaitForInput()
	{

		float timer = inputDeadline;

		// The loop ends on the first horizontal or vertical input or when the deadline runs out.
		// Either way, the direction is then read.
		while (!InputHelper.HorizontalOrVerticalInput() && timer > 0)
		{
			timer -= Time.deltaTime;
			yield return null;
		}

		// If the callback never runs, input stays NONE and the turn is judged against it.
		var input = Direction.NONE;

		yield return InputHelper.GetDirectionSafely(DesiredDirection, (x) =>
		{
			input = x;
		});

		Debug.Log("Input is: " + input);

		if (input == DesiredDirection)
		{
			Succeed();
		}
		else
		{
			Fail();
		}
	}

	private void Fail()
	{
		Debug.Log("Fail");
		audioSource.PlayOneShot(failSound);
		Singleton<BattleController>.Instance.DamagePlayer();
		EndTurn();
	}

	private void Succeed()
	{
		Debug.Log("Success");
		audioSource.PlayOneShot(successSound);
		EndTurn();
	}

	private void EndTurn()
	{
		// Setting current to NONE marks that no turn is active.
		current = Direction.NONE;
		directionAudio.Stop();
		UIManager.SetDirection(Direction.NONE, false);
	}

}

/*
 * Scene singleton that drives the attack bar, the defence arrows and the narration text. Its
 * static members do nothing when no instance exists, and otherwise forward to the instance. Awake
 * resets all three displays by calling the instance methods directly.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class UIManager : Singleton<UIManager>
{
	[Header("Attack")]
	[SerializeField] Image attackBar;

	[Header("Defence")]
	[SerializeField] Image[] defenceArrows;
    [SerializeField] Color colorDefenceActive = Color.white;
	[SerializeField] Color colorDefenceReverse = Color.red;

    [Header("Text")]
	[SerializeField] TMP_Text textDisplay;

	void Awake()
	{
		_SetAttackStrength(0);
		_SetDireciton(Direction.NONE, false);
		textDisplay.text = string.Empty;
	}

	public static string Text
	{
		set
		{
			if (InstanceCheck)
			{
				Instance.textDisplay.text = value;
			}
		}
	}

	public static void SetAttackStrength(float strength)
	{
		if (!InstanceCheck)
		{
			return;
		}
		Instance._SetAttackStrength(strength);
	}

	protected void _SetAttackStrength(float strength)
	{
		// Unity clamps the fill amount to the range 0 to 1.
		attackBar.fillAmount = strength;
	}

	public static void SetDirection(Direction direction, bool reverse)
	{
		if(!InstanceCheck)
		{
			return;
		}
		Instance._SetDireciton(direction, reverse);
	}
	public void _SetDireciton(Direction direction, bool reverse)
	{
		int activeDirection = -1;
		// Arrow i shows direction value i + 1, so value 3 shows arrow 2; a value whose index falls
		// outside the array hides every arrow.
		int directionIndex = ((int)direction)-1;
		if(directionIndex >= 0 && directionIndex < defenceArrows.Length)
		{
			activeDirection = directionIndex;
		}
		for(int i = 0; i < defenceArrows.Length; i++)
		{
			if(i == activeDirection)
			{
				defenceArrows[i].gameObject.SetActive(true);
				// reverse picks the reverse color, which is red by default.
				defenceArrows[i].color = reverse? colorDefenceReverse: colorDefenceActive;
			}
			else
			{
				defenceArrows[i].gameObject.SetActive(false);
			}
		}
	}
}

using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class BattleController : Singleton<BattleController>
{
	public event Action onBattleOver;

	[SerializeField]
	private GameObject attack;

	[SerializeField]
	private GameObject defence;

	[SerializeField]
	private NarrationBase menuNarration;

	[SerializeField]
	private int playerHealth = 3;

	private Enemy player;

	private Battle battle;

	private int monster;

	public void BeginBattle(Battle battle)
	{
		this.battle = battle;
		RestorePlayerHealth();
		SetMenuMode();
	}

	public void RestorePlayerHealth()
	{
		player = new Enemy(playerHealth, "Player");
	}

	public void SetMenuMode()
	{
		attack.SetActive(false);
		defence.SetActive(false);
		StartCoroutine(MenuCoroutine());
	}

	/// <summary>
	/// 1 attacks, 2 reads a poem and 3 uses an item, only where the battle has items; other numbers
	/// are ignored.
	/// </summary>
	private IEnumerator MenuCoroutine()
	{
		yield return battle.OnNewTurnCoroutine();
		yield return menuNarration.PlayAndWait();

		int choice = 0;
		yield return WaitForNumber(battle.HasItems ? 3 : 2, x => choice = x);

		switch (choice)
		{
			case 1:
				if (!battle.PreAttack())
				{
					yield return ChooseAndDo(battle.GetMonsterNames(), battle.TryAttackMonster);
				}
				break;
			case 2:
				if (!battle.PrePoem())
				{
					yield return ChooseAndDo(battle.GetMonsterNames(), battle.TryPoemMonster);
				}
				break;
			case 3:
				yield return ChooseAndDo(battle.GetItemNames(), battle.UseItem);
				break;
		}
	}

	private IEnumerator ChooseAndDo(NarrationBase[] names, Action<int> action)
	{
		foreach (var name in names)
		{
			yield return name.PlayAndWait();
		}
		yield return WaitForNumber(names.Length, x => action(x - 1));
	}

	private IEnumerator WaitForNumber(int count, Action<int> onNumber)
	{
		int number;
		while ((number = InputHelper.GetNumberDown()) < 1 || number > count)
		{
			yield return null;
		}
		onNumber(number);
	}

	public void SetAttackMode(int monster)
	{
		this.monster = monster;
		attack.SetActive(true);
	}

	public void DamageMonster(int damage)
	{
		attack.SetActive(false);
		battle.DamageMonster(monster, damage);
	}

	public void SetDefenceMode()
	{
		attack.SetActive(false);
		defence.SetActive(true);
	}

	/// <summary>
	/// At no health left the level starts again.
	/// </summary>
	public void DamagePlayer()
	{
		player.Damage(1);
		if (player.IsDead)
		{
			SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
		}
	}

	public void SetBattleOver()
	{
		attack.SetActive(false);
		defence.SetActive(false);
		battle = null;
		onBattleOver?.Invoke();
	}
}

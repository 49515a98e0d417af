using System.Collections;
using UnityEngine;

public abstract class Battle : MonoBehaviour
{
	[SerializeField]
	private NarrationBase poemUselessNarration;

	public abstract NarrationBase[] GetMonsterNames();

	public abstract void TryAttackMonster(int monster);

	public abstract void TryPoemMonster(int monster);

	public abstract void DamageMonster(int monster, int damage);

	public virtual bool HasItems
	{
		get
		{
			return false;
		}
	}

	public virtual NarrationBase[] GetItemNames()
	{
		return new NarrationBase[0];
	}

	/// <summary>
	/// Returning true means the battle has handled the attack itself.
	/// </summary>
	public virtual bool PreAttack()
	{
		return false;
	}

	public virtual bool PrePoem()
	{
		return false;
	}

	public virtual IEnumerator OnNewTurnCoroutine()
	{
		yield break;
	}

	/// <summary>
	/// Item 0 is the aid kit, which every item list puts first.
	/// </summary>
	public virtual void UseItem(int item)
	{
		if (item == 0)
		{
			Singleton<BattleController>.Instance.RestorePlayerHealth();
			Singleton<BattleController>.Instance.SetDefenceMode();
		}
	}

	protected IEnumerator PoemUselessCoroutine()
	{
		yield return poemUselessNarration.PlayAndWait();
		Singleton<BattleController>.Instance.SetDefenceMode();
	}
}

/*
 * Battle against one shadow enemy, where attacks and poems depend on a primus. In NOPRIMUS the
 * primus is offered as item 1, and using it lights it (LIT) for primusTurns turns.
 * OnNewTurnCoroutine counts those turns down and puts it out (UNLIT), and a poem in UNLIT lights
 * it again. PreAttack starts the failure narration whenever the primus is not lit, and PrePoem
 * handles the states where a poem fails or relights it.
 */
using System.Collections;
using UnityEngine;

public class DarkManBattle : Battle
{
	private DarkmanState state;

	[Header("Monsters")]
	[SerializeField]
	private NarrationBase darkmanName;

	private NarrationBase[] names;

	[Header("Items")]
	[SerializeField]
	private NarrationBase aidKitName;

	[SerializeField]
	private NarrationBase primusName;

	private NarrationBase[] itemsPrimus;

	private NarrationBase[] itemsNoPrimus;

	[Header("Narrations")]
	[SerializeField]
	private NarrationBase primusPutNarration;

	[SerializeField]
	private NarrationBase attackFailNarration;

	[SerializeField]
	private NarrationBase primusLitNarration;

	[SerializeField]
	private NarrationBase primusOutNarration;

	[SerializeField]
	private NarrationBase poem;

    [Header("Numbers")]
	[SerializeField] int shadowHP = 50;
	
	[SerializeField]
	private int primusTurns = 3;

	private int primusTurnsLeft;

    private Enemy shadow;

    private bool PrimusLit
	{
		get
		{
			return this.state == DarkmanState.LIT;
		}
	}

	private void Awake()
	{
		this.state = DarkmanState.NOPRIMUS;
		this.names = new NarrationBase[]
		{
			this.darkmanName
		};
		this.itemsPrimus = new NarrationBase[]
		{
			this.aidKitName,
			this.primusName
		};
		this.itemsNoPrimus = new NarrationBase[]
		{
			this.aidKitName
		};

        this.shadow = new Enemy(shadowHP, "Shadow");
	}

	public override bool HasItems
	{
		get
		{
			return true;
		}
	}

	public override NarrationBase[] GetItemNames()
	{
		// The primus is listed only before it is first placed, so item index 1 exists only in
		// NOPRIMUS; after that only the aid kit remains.
		if (this.state == DarkmanState.NOPRIMUS)
		{
			return this.itemsPrimus;
		}
		return this.itemsNoPrimus;
	}

	/// <summary>
	/// The index is ignored because there is only one enemy.
	/// </summary>
	public override void DamageMonster(int monster, int damage)
	{
        this.shadow.Damage(damage);
		if (this.shadow.IsDead)
		{
			Singleton<BattleController>.Instance.SetBattleOver();
			return;
		}
		Singleton<BattleController>.Instance.SetDefenceMode();
	}

	public override bool PreAttack()
	{
		// Returns true only when the primus is unlit, after starting the failure narration that
		// ends in defence mode; while it is lit it returns false.
		if (!this.PrimusLit)
		{
			this.AttackFail();
			return true;
		}
		return false;
	}

	public override bool PrePoem()
	{
		// NOPRIMUS fails and UNLIT starts the relighting coroutine, both returning true; LIT
		// returns false without doing anything.
		switch (this.state)
		{
			case DarkmanState.NOPRIMUS:
				this.AttackFail();
				return true;
			case DarkmanState.UNLIT:
                StartCoroutine(LightPrimusCoroutine());
				return true;
		}
		return false;
	}

	private void AttackFail()
	{
		NarrationBase.NarrateAndDo(this, this.attackFailNarration, delegate
		{
			Singleton<BattleController>.Instance.SetDefenceMode();
		});
	}

	public override NarrationBase[] GetMonsterNames()
	{
		return this.names;
	}

	public override void TryAttackMonster(int monster)
	{
		Singleton<BattleController>.Instance.SetAttackMode(0);
	}

	public override void TryPoemMonster(int monster)
	{
		StartCoroutine(PoemUselessCoroutine());
	}

	public override void UseItem(int item)
	{
		// The base class handles the item first; item 1 also places and lights the primus and
		// restarts its turn counter.
		base.UseItem(item);
		if (item == 1)
		{
			NarrationBase.NarrateAndDo(this, this.primusPutNarration, delegate
			{
				this.state = DarkmanState.LIT;
				this.primusTurnsLeft = this.primusTurns;
				Singleton<BattleController>.Instance.SetDefenceMode();
			});
		}
	}

	public override IEnumerator OnNewTurnCoroutine()
	{
		if (this.state == DarkmanState.LIT)
		{
			// With primusTurns at 3, the counter goes 3, 2, 1, 0 over three calls, and the fourth
			// call plays the out narration and moves to UNLIT.
			if (this.primusTurnsLeft <= 0)
			{
				yield return this.primusOutNarration.PlayAndWait();
				this.state = DarkmanState.UNLIT;
			}
			else
			{
				this.primusTurnsLeft--;
			}
			Debug.Log("primusTurnsLeft: " + this.primusTurnsLeft);
		}
		yield break;
	}

    IEnumerator LightPrimusCoroutine()
    {
        // The poem and the lighting narration play one after the other, then the state returns to
        // LIT with a full counter.
        yield return poem.PlayAndWait();
        yield return primusLitNarration.PlayAndWait();
        state = DarkmanState.LIT;
        this.primusTurnsLeft = this.primusTurns;
        Singleton<BattleController>.Instance.SetDefenceMode();
    }


    private enum DarkmanState
	{
		NOPRIMUS,
		LIT,
		UNLIT
	}
}

/*
 * Battle against one shared health pool shown as up to three targets: head, tail and Korovjev. The
 * names listed, and what each index means, depend on the state and on whether Korovjev is knocked
 * out. The path to the end is to knock Korovjev out, hit the tail during START to reach NOGUN, and
 * damage the head until OnNewTurnCoroutine sees health at or below behemothSwitchModeHealth and
 * moves to GASOLINE; a poem at the head then reaches END. Each action ends in SetDefenceMode or
 * SetAttackMode on the BattleController, often after a narration, and new turns also count down
 * Korovjev's knockout.
 */
using System.Collections;
using UnityEngine;

//behemoth battle class

public class BehemothBattle : Battle
{
	[SerializeField]
	private NarrationBase behemothHeadName;

	[SerializeField]
	private NarrationBase behemothTailName;

	[SerializeField]
	private NarrationBase korovjevName;

	[SerializeField]
	private NarrationBase aidKitName;

	private NarrationBase[] items;

	private NarrationBase[] allNames;

	private NarrationBase[] behemothOnlyNames;

	private NarrationBase[] behemothHeadOnly;

	private NarrationBase[] behemothHeadKorovjevNames;

	private bool korovjevUnconsious;

	/// <summary>
	/// Turns left before Korovjev wakes; it is set from uncontiousTurns whenever he is knocked out.
	/// </summary>
	private int uncontiousTurnsleft;

	private BehemothState state;

	[Header("Battle Narration")]
	[SerializeField]
	private NarrationBase korovjevTeleportNarration;

	[SerializeField]
	private NarrationBase attackKorovjevNarration;

	[SerializeField]
	private NarrationBase cantReachBehemothNarration;

	[SerializeField]
	private NarrationBase korovjevWakeUpNarration;

	[SerializeField]
	private NarrationBase behemothTailNarration;

	[SerializeField]
	private NarrationBase behemothStartHealingNarration;

	[SerializeField]
	private NarrationBase behemothHealingNarration;

	[SerializeField]
	private NarrationBase poemNarration;

	private Enemy behemoth;

	[SerializeField]
	private int behemothHealth = 50;

	[SerializeField]
	private int behemothSwitchModeHealth = 25;

	[SerializeField]
	private int uncontiousTurns = 2;

	/// <summary>
	/// The name lists are built once here and GetMonsterNames hands out one of them, so their order
	/// fixes the indices TryAttackMonster expects.
	/// </summary>
	private void Awake()
	{
		this.allNames = new NarrationBase[]
		{
			this.behemothHeadName,
			this.behemothTailName,
			this.korovjevName
		};
		this.behemothOnlyNames = new NarrationBase[]
		{
			this.behemothHeadName,
			this.behemothTailName
		};
		this.behemothHeadOnly = new NarrationBase[]
		{
			this.behemothHeadName
		};
		this.behemothHeadKorovjevNames = new NarrationBase[]
		{
			this.behemothHeadName,
			this.korovjevName
		};
		this.items = new NarrationBase[]
		{
			this.aidKitName
		};
		// The head and the tail share this one health pool.
		this.behemoth = new Enemy(this.behemothHealth, "Behemoth");
	}

	private void Start()
	{
		this.korovjevUnconsious = false;
		this.state = BehemothState.START;
	}

	public override NarrationBase[] GetMonsterNames()
	{
		// START lists head 0, tail 1 and Korovjev 2, while later states drop the tail, so Korovjev
		// becomes index 1; a knocked-out Korovjev is left off either list.
		if (this.korovjevUnconsious)
		{
			if (this.state == BehemothState.START)
			{
				return this.behemothOnlyNames;
			}
			return this.behemothHeadOnly;
		}
		else
		{
			if (this.state == BehemothState.START)
			{
				return this.allNames;
			}
			return this.behemothHeadKorovjevNames;
		}
	}

	/// <summary>
	/// The index is ignored, because every hit lands on the one shared health pool.
	/// </summary>
	public override void DamageMonster(int monster, int damage)
	{
		this.behemoth.Damage(damage);
		if (this.behemoth.IsDead)
		{
			Singleton<BattleController>.Instance.SetBattleOver();
			return;
		}
		Singleton<BattleController>.Instance.SetDefenceMode();
	}

	public override void TryAttackMonster(int monster)
	{
		// The index meaning matches GetMonsterNames: in START 0 is the head, 1 the tail and 2
		// Korovjev; afterwards 0 is the head and 1 Korovjev. Any other index does nothing.
		if (this.state == BehemothState.START)
		{
			switch (monster)
			{
				case 0:
					this.TryAttackBehemothHead();
					return;
				case 1:
					this.TryAttackBehemothTail();
					return;
				case 2:
					this.TryAttackKorovjev();
					break;
				default:
					return;
			}
		}
		else if (monster != 0)
		{
			if (monster != 1)
			{
				return;
			}
			this.TryAttackKorovjev();
			return;
		} else {
			this.TryAttackBehemothHead();
		}
	}

	private void TryAttackBehemothHead()
	{
		// While Korovjev is awake he blocks every hit on the head or the tail.
		if (!this.korovjevUnconsious)
		{
			NarrationBase.NarrateAndDo(this, this.korovjevTeleportNarration, delegate
			{
				Singleton<BattleController>.Instance.SetDefenceMode();
			});
			return;
		}
		// Only NOGUN and END reach attack mode; in START the head cannot be reached, and GASOLINE
		// answers with the healing narration.
		switch (this.state)
		{
			case BehemothState.START:
				NarrationBase.NarrateAndDo(this, this.cantReachBehemothNarration, delegate
				{
					Singleton<BattleController>.Instance.SetDefenceMode();
				});
				return;
			case BehemothState.NOGUN:
				Singleton<BattleController>.Instance.SetAttackMode(0);
				return;
			case BehemothState.GASOLINE:
				NarrationBase.NarrateAndDo(this, this.behemothHealingNarration, delegate
				{
					Singleton<BattleController>.Instance.SetDefenceMode();
				});
				return;

		}

        // Reached only in END, which still lets the head be attacked.
        Singleton<BattleController>.Instance.SetAttackMode(0);

    }

	private void TryAttackBehemothTail()
	{
		if (!this.korovjevUnconsious)
		{
			NarrationBase.NarrateAndDo(this, this.korovjevTeleportNarration, delegate
			{
				Singleton<BattleController>.Instance.SetDefenceMode();
			});
			return;
		}
		// Hitting the tail deals no damage; after the narration it only moves START to NOGUN, and
		// the tail is offered only in START.
		NarrationBase.NarrateAndDo(this, this.behemothTailNarration, delegate
		{
			this.state = BehemothState.NOGUN;
			Singleton<BattleController>.Instance.SetDefenceMode();
		});
	}

	private void TryAttackKorovjev()
	{

		// Always succeeds and deals no damage; it knocks Korovjev out and restarts the knockout
		// counter.
		NarrationBase.NarrateAndDo(this, this.attackKorovjevNarration, delegate
		{
			this.korovjevUnconsious = true;
			this.uncontiousTurnsleft = this.uncontiousTurns;
			Singleton<BattleController>.Instance.SetDefenceMode();
		});
	}

	public override void TryPoemMonster(int monster)
	{
        // Only a poem at the head during GASOLINE moves the state to END; any other poem runs the
        // base class's useless-poem coroutine.
        if (this.state == BehemothState.GASOLINE && monster == 0)
        {
            NarrationBase.NarrateAndDo(this, this.poemNarration, delegate
            {
                this.state = BehemothState.END;
                Singleton<BattleController>.Instance.SetDefenceMode();
            });
            return;
        }
        else
		{
			StartCoroutine(PoemUselessCoroutine());
		}
    }

	public override IEnumerator OnNewTurnCoroutine()
	{
        // Checked only in NOGUN, so healing begins at the first new turn after health reaches the
        // threshold; with 50 health and a threshold of 25, hits of 15 and 12 leave 23, and the
        // next turn switches to GASOLINE.
        if (this.state == BehemothState.NOGUN && this.behemoth.health <= this.behemothSwitchModeHealth)
        {
            yield return this.behemothStartHealingNarration.PlayAndWait();
            this.state = BehemothState.GASOLINE;
        }
        // With uncontiousTurns at 2, the counter goes from 2 to 1 to 0 over two calls and the
        // third call plays the wake-up narration; a single call can play both this narration and
        // the healing one.
        if (this.uncontiousTurnsleft > 0)
        {
            this.uncontiousTurnsleft--;
        }
        else if (this.korovjevUnconsious)
        {
            yield return this.korovjevWakeUpNarration.PlayAndWait();
            this.korovjevUnconsious = false;
        }
		yield break;
	}

	/// <summary>
	/// Always true; the item list holds only the aid kit, and using it is left to the base class.
	/// </summary>
	public override bool HasItems
	{
		get
		{
			return true;
		}
	}

	public override NarrationBase[] GetItemNames()
	{
		return this.items;
	}

	private enum BehemothState
	{
		START,
		NOGUN,
		GASOLINE, 
        END
	}
}

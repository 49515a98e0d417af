/*
 * Battle against a single enemy that moves through three states. Attacks go to attack mode in
 * START, and once a hit leaves it alive at or below switchModeHealth it turns PROTECTED, where an
 * attack only plays a narration. A poem in PROTECTED moves it to END, while poems in the other
 * states run the base class's useless-poem coroutine. Each path ends by handing control back to
 * the BattleController.
 */
using UnityEngine;
using System.Collections;

public class BazarovBattle : Battle
{
    [SerializeField] NarrationBase bazarovName;
    [SerializeField] private NarrationBase protectedNarration;
	[SerializeField] private NarrationBase poetedNarration;
    NarrationBase[] monsterNames;

    public enum BazarovBattleState
    {
        START,
        PROTECTED,
        END
    }

    BazarovBattleState state;

    //logics
	Enemy bazarov;
    [SerializeField] int bazarovHealth = 50;
    [SerializeField] int switchModeHealth = 25;

	void Awake()
    {
        // Built in Awake, so the name list exists before any Start runs; its only entry is index
        // 0.
        monsterNames = new NarrationBase[]{bazarovName};
    }

    void Start()
    {
        //set monsters
        bazarov = new Enemy(bazarovHealth, "Bazarov");
    }

    //INTERFACE body

    public override NarrationBase[] GetMonsterNames()
    {
        return monsterNames;
    }

    public override void TryAttackMonster(int monster)
    {
        // In PROTECTED the attack is refused with a narration and the turn passes to defence;
        // otherwise the chosen index goes straight to attack mode.
        if (state == BazarovBattleState.PROTECTED)
        {
            StartCoroutine(AttackProtectedBazarovCoroutine());
        }
        else
        {
			Singleton<BattleController>.Instance.SetAttackMode(monster);
        }

    }

    IEnumerator AttackProtectedBazarovCoroutine()
    {
        yield return protectedNarration.PlayAndWait();
        Singleton<BattleController>.Instance.SetDefenceMode();
    }

    public override void TryPoemMonster(int monster)
    {
		if (state != BazarovBattleState.PROTECTED)
		{
            StartCoroutine(PoemUselessCoroutine());
		}
        else
        {
            StartCoroutine(PoetBazarovCoroutine());
        }
    }

    IEnumerator PoetBazarovCoroutine()
    {
        yield return poetedNarration.PlayAndWait();
        state = BazarovBattleState.END;
        Singleton<BattleController>.Instance.SetDefenceMode();
    }

    /// <summary>
    /// The monster index is ignored because there is only one enemy.
    /// </summary>
    public override void DamageMonster(int monster, int damage)
    {
        bazarov.Damage(damage);

        if (bazarov.IsDead)
        {
          Singleton<BattleController>.Instance.SetBattleOver();
        }
        else
        {
            // The switch happens only from START, so END never falls back to PROTECTED; with 50
            // health and a threshold of 25, a 30-point hit leaves 20 and turns protection on.
            if ((state == BazarovBattleState.START) && (bazarov.health <= switchModeHealth))
            {
                state = BazarovBattleState.PROTECTED;
            }
          Singleton<BattleController>.Instance.SetDefenceMode();
        }
    }
}

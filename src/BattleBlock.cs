/*
 * Sequence step that starts a battle and ends when the battle controller reports it over.
 */
using UnityEngine;

public class BattleBlock : SequenceBlock
{
    [SerializeField] Battle battle;

    public override void BlockStart()
    {
        // Subscribes before starting the battle, and the handler unsubscribes, so a later battle
        // cannot end this block a second time.
        Singleton<BattleController>.Instance.onBattleOver += OnBattleOver;
        Singleton<BattleController>.Instance.BeginBattle(battle);
    }

    void OnBattleOver()
    {
        Singleton<BattleController>.Instance.onBattleOver -= OnBattleOver;
        EndBlock();
    }

}

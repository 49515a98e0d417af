/*
 * Plain health holder for battle enemies: Damage subtracts and logs, and the enemy counts as dead
 * at zero or below, so health can go negative and a negative damage raises it.
 */
using UnityEngine;

public class Enemy
{
    public string name;

	public int health;

    public Enemy(int hp, string name)
    {
        this.health = hp;
        this.name = name;
    }

    public bool IsDead
    {
        get
        {
            return health <= 0;
        }
    }

    public void Damage(int damage)
    {
        health -= damage;
        Debug.LogFormat("{0}: hp: {1}, damage: {2}", name, health, damage);
    }
}

/*
 * Drives one AI soldier. Every soldier registers in a shared static list while enabled, and team 1
 * uses it to find the nearest living enemy while team 2 always targets the player's collider. Each
 * frame it walks toward the target until within range, then turns to it and fires every fireRate
 * seconds. ApplyDamage lowers hp, and the first time hp reaches 0 it plays the death, reports
 * enemy deaths to the match, and passes the object to GameMgr.HideGameObject.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// AI soldier of either side. Team 2 (the enemy) walks to the player, team 1 (the player's allies)
/// to the nearest enemy; each shoots its target once it is within range.
/// </summary>
public class Soldier : DamageBase
{
    /// <summary>
    /// Only enabled soldiers are in the list, so NearestEnemy never sees disabled ones.
    /// </summary>
    public static List<Soldier> soldiers = new List<Soldier>();

    public int team = 2;
    public float hp = 100;
    public float range = 25;
    public float damage = 5;
    public float fireRate = 1;

    public NavMeshAgent agent;
    public Animator ani;

    float timer;
    bool dead;

    void OnEnable()
    {
        soldiers.Add(this);
    }

    void OnDisable()
    {
        soldiers.Remove(this);
    }

    void Update()
    {
        Transform target = team == 2 ? GameMgr.Instance.playerCol.transform : NearestEnemy();
        // A dead soldier, a finished match, or no living enemy left for an ally all stop the
        // agent.
        if (dead || GameMgr.Instance.gameControll.gameover || target == null)
        {
            agent.Stop();
            return;
        }
        Vector3 dir = target.position - transform.position;
        // Out of range it only walks; it turns and shoots once within range units.
        if (dir.magnitude > range)
        {
            agent.SetDestination(target.position);
            return;
        }
        agent.Stop();
        // Flattening the direction keeps the soldier upright when the target is higher or lower.
        dir.y = 0;
        transform.forward = dir;
        // The timer starts at 0, so the first shot comes on the first in-range frame, then one
        // every fireRate seconds.
        timer -= Time.deltaTime;
        if (timer <= 0)
        {
            timer = fireRate;
            ani.SetTrigger("Fire");
            if (team == 2)
            {
                GameMgr.Instance.healthController.ApplyDamage(damage);
            }
            else
            {
                // Ally damage is passed with isPlayer false, so these kills add to deadNum but not
                // to the player's killedNum.
                target.GetComponent<Soldier>().ApplyDamage(damage, dir, transform.position, transform, false, false);
            }
        }
    }

    Transform NearestEnemy()
    {
        Transform nearest = null;
        float best = float.MaxValue;
        foreach (Soldier s in soldiers)
        {
            // Squared distances compare the same as real distances without a square root.
            float d = (s.transform.position - transform.position).sqrMagnitude;
            if (s.team == 2 && !s.dead && d < best)
            {
                best = d;
                nearest = s.transform;
            }
        }
        return nearest;
    }

    public override void ApplyDamage(float damage, Vector3 attackDir, Vector3 attackerPos, Transform attacker, bool isPlayer, bool isExplosion)
    {
        // Makes death happen once: later hits neither lower hp for effect nor report a second
        // death.
        if (dead)
        {
            return;
        }
        hp -= damage;
        if (hp <= 0)
        {
            dead = true;
            agent.Stop();
            ani.SetTrigger("Die");
            // Only enemy deaths count toward the match; a dead ally is not reported.
            if (team == 2)
            {
                GameMgr.Instance.gameControll.EnemyDie(isPlayer);
            }
            GameMgr.Instance.HideGameObject(gameObject, 3);
        }
    }
}

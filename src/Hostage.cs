/*
 * A hostage that the player frees by touching it; it then follows the player and can be killed.
 * Once it is secure, Update walks it toward the player when out of range and stops it when close.
 * Damage that takes it past zero turns it into a ragdoll and raises Dethed.
 */
using System;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;
using UnityEngine.UI;

public class Hostage : DamageBase
{
    public System.Action Dethed;
    public System.Action OnRescueHostage;

    public float hp = 100;
    public float range = 5;

    public Animator ani;
    public NavMeshAgent agent;
    public Rigidbody[] rigs;

    [HideInInspector]
    public Transform player;

    public bool secure;

    float speed;

    void Start()
    {
        // Squared once so Update can compare against sqrMagnitude: a range of 5 becomes 25.
        range *= range;
    }

    void Update()
    {
        if (secure)
        {
            if ((player.position - transform.position).sqrMagnitude > range)
            {
                // speed records the last state, so the animation trigger and agent speed change
                // only when the hostage switches between walking and standing.
                if (speed != 3)
                {
                    speed = 3;
                    ani.SetTrigger("Walk");
                    agent.speed = 3;
                }

                agent.SetDestination(player.position);
                agent.Resume();
            }
            else
            {
                if (speed != 0)
                {
                    speed = 0;
                    ani.SetTrigger("Idle");
                    agent.speed = 0;
                }
            }
        }
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Player" && !secure)
        {
            secure = true;
            ani.SetTrigger("Up");
            OnRescueHostage();
        }
    }
    public override void ApplyDamage(float damage, Vector3 attackDir, Vector3 attackerPos, Transform attacker,bool isPlayer,bool isExplosion)
    {
        hp -= damage;
        // Death triggers on the hit that takes HP to zero or below; later hits do not call Dethed again.
        if (hp <= 0 && hp + damage > 0)
        {
            ani.enabled = false;
            foreach (var item in rigs)
            {
                item.isKinematic = false;
            }
            Dethed();
        }
    }
}

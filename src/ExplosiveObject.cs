/*
 * Runs a delayed area blast each time the object is enabled. After damageDelay seconds it spawns a
 * pooled effect and finds colliders on blastMask within radius, skipping any that have
 * obstructionMask geometry between them and the centre. It deals falloff damage chosen by layer,
 * pushes rigidbodies, then deactivates itself. Because the countdown starts in OnEnable,
 * reactivating a pooled copy arms it again.
 */
using UnityEngine;
using System.Collections;

public class ExplosiveObject : MonoBehaviour
{

    // Blast
    public bool isPlayer = true;
    public float explosionDamage = 200f;
    public float damageDelay = 3f;
    public float blastForce = 15f;
    public float radius = 7f;
    public LayerMask blastMask;
    public LayerMask obstructionMask;
    Collider hitCollider = null;
    Collider col;
    float explosionDamageAmt = 0;

    void Awake()
    {
        col = GetComponent<Collider>();
        // Collisions with the player's collider are ignored from the start.
        Physics.IgnoreCollision(col, GameMgr.Instance.playerCol, true);
    }

    void OnEnable()
    {
        StartCoroutine(Detonate());
    }

    IEnumerator Detonate()
    {
        yield return new WaitForSeconds(damageDelay);

        PoolManager.Instance.GetObject("ExplosionPlay", transform.position, Quaternion.identity).SetActive(true);

        Collider[] hitColliders = Physics.OverlapSphere(transform.position, radius, blastMask, QueryTriggerInteraction.Ignore);

        for (int i = 0; i < hitColliders.Length; i++)
        {
            RaycastHit hit;

            // The linecast runs from the target to the centre, and any obstructionMask hit shields
            // that collider. The object's own transform is skipped.
            if ((hitColliders[i].transform != transform) && !Physics.Linecast(hitColliders[i].transform.position, transform.position, out hit, obstructionMask, QueryTriggerInteraction.Ignore))
            {

                hitCollider = hitColliders[i];

                // Falloff is linear in centre distance: 200 damage, radius 7 and distance 3.5 give
                // 100. Amounts below 1, which occur beyond about 6.97 units, deal nothing.
                explosionDamageAmt = explosionDamage * Mathf.Clamp01(1 - (transform.position - hitColliders[i].transform.position).magnitude / radius);
                if (explosionDamageAmt >= 1)
                {
                    
                    switch (hitCollider.gameObject.layer)
                    {
                        // Layer 9 takes a fixed 20 whatever the distance, and only layer 11 uses
                        // the scaled amount.
                        case 9:
                            // Player health...
                            hitCollider.GetComponent<HealthController>().ExplosionDamage(20, 1, transform.position - hitCollider.transform.position);
                            break;
                        case 11:
                            //surface...!
                            hitCollider.GetComponent<Surface>().damageBase.ApplyDamage(explosionDamageAmt, transform.position - hitCollider.transform.position, transform.position, transform, isPlayer, true);
                            break;
                        default:
                            break;
                    }
                                          
                }
                
                
                Rigidbody hitRigidbody = hitColliders[i].transform.GetComponent<Rigidbody>();
                // The push runs even when the damage fell below 1. Multiplying by mass gives
                // bodies at the same distance the same velocity change.
                if (hitRigidbody)
                {
                    hitRigidbody.AddExplosionForce(blastForce * hitRigidbody.mass, transform.position, radius, 3.0f, ForceMode.Impulse);
                }
            }
        }

        // Deactivating frees the object for the pool, and the next enable starts a fresh
        // countdown.
        gameObject.SetActive(false);
    }
}

/*
 * Applies an instant spherical blast. Each collider within radius of pos is probed by a ray cast
 * from pos toward its transform, and whatever that ray hits first is pushed and damaged.
 */
using UnityEngine;

public class Explosion : MonoBehaviour
{
    public static void NewExplosion(float radius, float force, float damage, Vector3 pos)
    {
        Collider[] hitColliders = Physics.OverlapSphere(pos, radius);

        foreach (var col in hitColliders)
        {
            Vector3 dir = col.transform.position - pos;
            Ray ray = new Ray(pos, dir);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, radius))
            {
                // The ray's first hit can be an object standing in front of the probed collider,
                // and that object is the one affected. Bodies tagged Player are never pushed.
                if (hit.collider.GetComponent<Rigidbody>() != null && hit.collider.tag != "Player")
                {
                    hit.collider.GetComponent<Rigidbody>().AddForce(dir.normalized * force, ForceMode.Impulse);
                }

                if (hit.collider.GetComponent<HealthController>() != null)
                {
                    // Falloff is linear in hit distance: with radius 10 and distance 4 the
                    // fraction is 0.6, so 100 damage becomes 60.
                    float fraction = (radius - hit.distance) / radius;
                    hit.collider.GetComponent<HealthController>().ExplosionDamage(fraction * damage, fraction, pos);
                }
            }
        }
    }
}

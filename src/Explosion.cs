using UnityEngine;

public class Explosion : MonoBehaviour
{
    /// <summary>
    /// Casts a ray toward each collider in range. The first thing the ray hits takes the effect,
    /// which may be a different collider standing in the way.
    /// </summary>
    public static void NewExplosion(float radius, float force, float damage, Vector3 pos)
    {
        Collider[] hitcolliders = Physics.OverlapSphere(pos, radius);

        foreach (var hit in hitcolliders)
        {
            Vector3 dir = hit.transform.position - pos;
            Ray ray = new Ray(pos, dir);
            RaycastHit Hit;
            if (Physics.Raycast(ray, out Hit, radius))
            {
                if (Hit.collider.GetComponent<Rigidbody>() != null && Hit.collider.tag != "Player")
                {
                    Hit.collider.GetComponent<Rigidbody>().AddForce(dir.normalized * force, ForceMode.Impulse);
                }

                if (Hit.collider.GetComponent<HealthController>() != null)
                {
                    // Fraction of full damage by distance. For example, radius 10 and a hit at 4
                    // gives 0.6.
                    float Dmg = (radius - Hit.distance) / radius;
                    Hit.collider.GetComponent<HealthController>().ExplosionDamage(Dmg * damage, Dmg, pos);
                }
            }
        }
    }
}

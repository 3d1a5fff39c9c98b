using UnityEngine;

/// <summary>
/// Anything that bullets and blasts can hurt through its Surface.
/// </summary>
public abstract class DamageBase : MonoBehaviour
{
    public abstract void ApplyDamage(float damage, Vector3 attackDir, Vector3 attackerPos, Transform attacker, bool isPlayer, bool isExplosion);
}

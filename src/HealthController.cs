/*
 * Holds the player's HP, takes damage from enemy soldiers and explosions, updates the HUD bar and
 * low-HP warning, and ends the match when HP reaches 0.
 */
using UnityEngine;

/// <summary>
/// The player's HP; reaching 0 ends the match through GameMgr.PlayDie.
/// </summary>
public class HealthController : MonoBehaviour
{
    public float maxHP = 100;

    [HideInInspector]
    public float CurrentHP;

    void Awake()
    {
        CurrentHP = maxHP;
    }

    public void ApplyDamage(float damage)
    {
        // Once at 0, further damage is ignored, so PlayDie is called only once.
        if (CurrentHP <= 0)
        {
            return;
        }
        CurrentHP -= damage;
        if (CurrentHP < 0)
        {
            CurrentHP = 0;
        }
        GamePanel.Instance.imgHp.fillAmount = CurrentHP / maxHP;
        // The warning shows below 30% of maxHP, e.g. under 30 of 100.
        GamePanel.Instance.HPBar(CurrentHP < maxHP * 0.3f);
        if (CurrentHP <= 0)
        {
            GameMgr.Instance.PlayDie();
        }
    }

    public void ExplosionDamage(float damage, float f, Vector3 v)
    {
        // The extra force and position arguments are not used; explosions only subtract HP.
        ApplyDamage(damage);
    }
}

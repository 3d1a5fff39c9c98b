using UnityEngine;

/// <summary>
/// Kill mode: the sniper player wins once the map's killTarget enemies are dead.
/// </summary>
public class AnnihilateControll : GameControll
{
    public AnnihilateControll(GameObject player, GameObject[] enemys) : base(player, enemys)
    {
    }
}

using UnityEngine;

/// <summary>
/// Life mode: every dead enemy is replaced, and staying alive for the map's passTime wins.
/// </summary>
public class LifeTimeControll : GameControll
{
    public LifeTimeControll(GameObject player, GameObject[] enemys) : base(player, enemys)
    {
    }

    public override bool CanSpawn()
    {
        return true;
    }

    protected override void CheckWin()
    {
    }

    public override void GameUpdate()
    {
        base.GameUpdate();
        if (time >= MapProxy.Instance.currentMap.passTime)
        {
            GameOver(true);
        }
    }
}

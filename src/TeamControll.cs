using UnityEngine;

/// <summary>
/// Team mode: allies join at the team 1 points; GameRoot.teamEnemyNum enemies must die within
/// GameRoot.teamTime seconds.
/// </summary>
public class TeamControll : GameControll
{
    GameObject ally;

    public TeamControll(GameObject player, GameObject ally, GameObject[] enemys) : base(player, enemys)
    {
        this.ally = ally;
        enemyNum = GameRoot.teamEnemyNum;
    }

    public override void LoadMap()
    {
        for (int i = 0; i < currentLevel.team1SpawnPoint.Count; i++)
        {
            Object.Instantiate(ally, currentLevel.team1SpawnPoint[i].position, currentLevel.team1SpawnPoint[i].rotation);
        }
    }

    public override void GameUpdate()
    {
        base.GameUpdate();
        if (time >= GameRoot.teamTime)
        {
            GameOver(false);
        }
    }
}

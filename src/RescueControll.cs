using UnityEngine;

/// <summary>
/// Rescue mode: a hostage waits at each hostage point. Rescuing them all and killing every enemy
/// wins; a dead hostage loses.
/// </summary>
public class RescueControll : GameControll
{
    GameObject hostage;
    int hostageNum;
    int rescued;

    public RescueControll(GameObject player, GameObject[] enemys, GameObject hostage) : base(player, enemys)
    {
        this.hostage = hostage;
    }

    public override void LoadMap()
    {
        hostageNum = currentLevel.HostageList.Count;
        for (int i = 0; i < hostageNum; i++)
        {
            Hostage h = Object.Instantiate(hostage, currentLevel.HostageList[i].position, currentLevel.HostageList[i].rotation).GetComponent<Hostage>();
            h.player = player;
            h.OnRescueHostage = () =>
            {
                rescued++;
                CheckWin();
            };
            h.Dethed = PlayDie;
        }
    }

    protected override void CheckWin()
    {
        if (rescued >= hostageNum && deadNum >= enemyNum)
        {
            GameOver(true);
        }
    }
}

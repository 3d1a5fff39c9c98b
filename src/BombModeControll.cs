using UnityEngine;

/// <summary>
/// Bomb mode: the bomb lies at one of the level's bomb points; defusing it and killing every
/// enemy wins.
/// </summary>
public class BombModeControll : GameControll
{
    GameObject bomb;
    bool defused;

    public BombModeControll(GameObject player, GameObject[] enemys, GameObject bomb) : base(player, enemys)
    {
        this.bomb = bomb;
    }

    public override void LoadMap()
    {
        Transform point = currentLevel.bombPoint[Random.Range(0, currentLevel.bombPoint.Count)];
        BombObject bombObject = Object.Instantiate(bomb, point.position, point.rotation).GetComponent<BombObject>();
        bombObject.BombClearExit = HideProgress;
        bombObject.BombClearOver = () =>
        {
            HideProgress();
            defused = true;
            CheckWin();
        };
    }

    void HideProgress()
    {
        GamePanel.Instance.imgBombProgress.transform.parent.gameObject.SetActive(false);
    }

    protected override void CheckWin()
    {
        if (defused && deadNum >= enemyNum)
        {
            GameOver(true);
        }
    }
}

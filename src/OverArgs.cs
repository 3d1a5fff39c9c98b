/// <summary>
/// Results of one match, shown by OverPanel.
/// </summary>
public class OverArgs
{
    public bool isWin;
    public int killedNum;
    public int killedCoins;
    public int headShootNum;
    public int headShootCoins;
    public int time;
    public int RewardCoins;
}

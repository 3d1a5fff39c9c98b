/// <summary>
/// The game's side of the SDK callbacks: a finished rewarded ad grants Data.RewardCoins.
/// </summary>
public class GameInterfaceImp : GameInterface
{
    public override void OnRewardedAdFinished()
    {
        PlayerProxy.Instance.AddCoins(Data.RewardCoins);
        MenuPanel.Instance.UpdatePlayerCoins(PlayerProxy.Instance.Coins);
    }
}

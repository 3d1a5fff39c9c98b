/// <summary>
/// Single access point for the player's stock, registered as Instance by its constructor. GetCoins
/// and GetOneMedikit spend only when enough is held; otherwise they return false and change
/// nothing, so asking for 300 coins with 250 held fails. Every change goes through Player, so it is
/// stored at once.
/// </summary>
public class PlayerProxy
{
    public static PlayerProxy Instance;

    Player Player;

    public PlayerProxy()
    {
        Instance = this;
        this.Player = new Player();
    }
    
    public bool GetCoins(int coinsNum)
    {
        if (this.Player.Coins >= coinsNum)
        {
            this.Player.Coins -= coinsNum;
            return true;
        }
        return false;
    }

    public bool GetOneMedikit()
    {
        if (this.Player.Medikit >= 1)
        {
            this.Player.Medikit -= 1;
            return true;
        }
        return false;
    }

    public void AddCoins(int num)
    {
        this.Player.Coins += num;
    }

    public int Coins
    {
        get
        {
            return this.Player.Coins;
        }
    }

    public void AddMedikit(int num)
    {
        this.Player.Medikit += num;
    }
    public int Medikit
    {
        get
        {
            return this.Player.Medikit;
        }
    }

    public void AddGrenade(int num)
    {
        this.Player.Grenade += num;
    }

    public int Grenade
    {
        get
        {
            return this.Player.Grenade;
        }
        set
        {
            this.Player.Grenade-=1;
        }
    }
}

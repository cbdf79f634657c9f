/// <summary>
/// Holds a player's name and balance, and raises BalanceChanged whenever either SetBalance overload
/// runs.
/// </summary>
public class Player
{
    public string PlayerName { get; private set; }
    private double balance;
    public void SetPlayerName(string name)
    {
        this.PlayerName = name;
    }

    /// <summary>
    /// The event gets the amount added or subtracted, not the new balance: with balance 100,
    /// SetBalance(30, false) leaves 70 and passes 30.
    /// </summary>
    public void SetBalance(double _balance, bool bAdd)
    {
        if (bAdd)
        {
            balance = balance + _balance;
        }
        else
        {
            balance = balance - _balance;
        }
        if (BalanceChanged != null)
            BalanceChanged(_balance);
    }

    public void SetBalance(double _balance)
    {
        balance = _balance;
        // Unlike the delta overload, this one passes the new balance itself.
        if (BalanceChanged != null)
            BalanceChanged(balance);
    }

    public double GetBalance()
    {
        return balance;
    }

    public delegate void BalanceChangedDelegate(double _balance);
    public event BalanceChangedDelegate BalanceChanged;
}

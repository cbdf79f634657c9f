/// <summary>
/// Declares shared betting enums and interfaces: bet sides, UI buttons, a bet total, result
/// chaining, a raw TCP response handler and two HasChanged handlers for Unity's event system.
/// </summary>
[System.Serializable]
public enum BetPos { Andhar = 0, Bahar = 1 }

[System.Serializable]
public enum BetType { None = 1 }

public enum Buttons { Rebet = 0, Clear = 1, History = 2, Exit = 3, All = 4 }

public interface IBetRegion
{
    double getTotalBetAmount();
}


public interface IResult
{
    void SetResult(IResult prevResult);
}

public interface TcpObserver
{
    void handleTCPResponse(string response);
}



namespace UnityEngine.EventSystems
{
    public interface IHasChanged : IEventSystemHandler
    {
        void HasChanged();
    }
    public interface SlotIHasChanged : IEventSystemHandler
    {
        void HasChanged();
    }
}

/// <summary>
/// Names of the slot timer's callback modes. SpAmBaseRotation passes PLAYERMOVED as the spaces
/// argument of ShowNumber, which ignores it.
/// </summary>
public class SlotGameTimer
{
    public static class callBackMode
    {
        public const string PLAYERMOVED = "PLAYERMOVED";
    }
}

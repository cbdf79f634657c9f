/// <summary>
/// Card holder that CardsController keeps a field of; nothing on it is called.
/// </summary>
public class DestroyCard
{
}

/// <summary>
/// Declares CoinMessage, an empty nested message type that carries no data.
/// </summary>
public class ShopMessages
{
    public class CoinMessage
    {

    }
}

/// <summary>
/// Kinds of card a cube holds: pets and heroes.
/// </summary>
public enum CARD_TYPE
{
    PET,
    HERO
}

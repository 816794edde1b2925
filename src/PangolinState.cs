/// <summary>
/// Three states with the values 0, 1 and 2: Idle, Attack, StartRoll.
/// </summary>
public enum PangolinState
{
    Idle,
    Attack,
    StartRoll
}

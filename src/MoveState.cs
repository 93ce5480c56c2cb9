public enum MoveState
{
    Normal,
    Stealth,
    Run
}

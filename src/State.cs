/// <summary>
/// Three named states, with Idle first, so it is the enum's default value.
/// </summary>
public enum State
{
    Idle,
    UserPulling,
    BallFlying,
}

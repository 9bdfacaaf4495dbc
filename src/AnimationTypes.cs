/// <summary>
/// Named animation states for the player and each animal, plus emote icons; members count up from
/// zero unless a value is set.
/// </summary>
public enum AnimationType
{
    Idle,
    Looking,
    Walk,
    Jump,
    Damage,
    Sleep,
    WalkLeft,
    WalkRight,
    Death
}

public enum AnimationTypeBear
{
    Attack,
    Walk,
    Lay_Down,
    Sleep,
    Stand_Up,
    /// <summary>
    /// Idle = 0 shares Attack's value, so both compare equal; IdleFrames is 5.
    /// </summary>
    Idle = 0,
    IdleFrames = 5
}

public enum AnimationTypeBeaver
{
    Idle,
    Idle_2,
    Walk
}

public enum AnimationTypeCrow
{
    Caw,
    Fly,
    Idle
}

public enum AnimationTypeDuck
{
    Idle,
    Looking,
    Swimming,
    Walk
}

public enum AnimationTypeDuckling
{
    Idle,
    Walk,
    Idle_Land
}

public enum Emotes
{
    callsign,
    questionmark,
    sleep,
    apple,
    chick,
    sparkles,
    musicnote,
    cross
}

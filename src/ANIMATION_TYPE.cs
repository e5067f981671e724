/// <summary>
/// Character animation kinds, one byte each; CAnimationData reads its type into this enum with
/// Enum.Parse.
/// </summary>
public enum ANIMATION_TYPE : byte {
    IDLE = 0,
    LOSE = 1,
    MYTURN = 2,
    SKILL_BEGIN = 3,
    SKILL_END = 4,
    SKILL_HIT_FLYUP = 5,
    SKILL_HIT_PULL = 6,
    SKILL_HIT_STUN = 7,
    SKILL_MOVE = 8,
    TORNADO_FALL = 9,
    WALKING = 10,
    WIN = 11,
}

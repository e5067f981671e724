/// <summary>
/// Nine int vibe codes: hardcode is 0, then vibe_ entries 1 to 8.
/// </summary>
public enum VIBE_CODES : int {
    hardcode = 0,
    vibe_tollcost = 1,
    vibe_gameresult = 2,
    vibe_skill = 3,
    vibe_sell_city = 4,
    vibe_chain_success = 5,
    vibe_cannon_fire = 6,
    vibe_cannon_boom = 7,
    vibe_fall_tornado = 8,
}

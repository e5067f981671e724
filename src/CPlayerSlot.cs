/*
 * Carries one player's data from the battle room entry, set once in the constructor. In
 * set_players, refchar_id picks the model, refdiceitem_id gives the dice item whose group selects
 * the dice, and strongbox_index picks the shared box; the card, character and dice objects are
 * handed to the player.
 */
using MarbleGameServer.BattlePlay.CreditCard;
using MarbleGameServer.Character;
using MarbleGameServer.Dice;

// 배틀룸 입장 정보에서 읽은 한 플레이어의 데이터 (CPlayerManager.set_players 가 플레이어를 만든다)
public class CPlayerSlot
{
    public PLAYER_SLOT_STATE state { get; private set; }
    public short refchar_id { get; private set; }
    public short refdiceitem_id { get; private set; }
    public byte player_index { get; private set; }
    public byte strongbox_index { get; private set; }
    /// <summary>
    /// Passed with strongbox_index to set_strongbox.
    /// </summary>
    public byte alliance_index { get; private set; }
    public CCreditCard card { get; private set; }
    public CCharacter character { get; private set; }
    public CUserDice dice { get; private set; }

    public CPlayerSlot(PLAYER_SLOT_STATE state, short refchar_id, short refdiceitem_id,
        byte player_index, byte strongbox_index, byte alliance_index,
        CCreditCard card, CCharacter character, CUserDice dice)
    {
        this.state = state;
        this.refchar_id = refchar_id;
        this.refdiceitem_id = refdiceitem_id;
        this.player_index = player_index;
        this.strongbox_index = strongbox_index;
        this.alliance_index = alliance_index;
        this.card = card;
        this.character = character;
        this.dice = dice;
    }
}

/*
 * Shows one action card icon and remembers which card it shows. refresh sets both the id and the
 * sprite, and is_same_card lets a player slot find the icon holding a given card.
 */
using MarbleGame;
using MarbleGameServer.ReferenceData;
using UnityEngine;

public class CBattleActioncardSlot : MonoBehaviour
{
    public short card_id;

    private void Awake()
    {
        card_id = 0;
    }

    public void refresh(RefActionCard card)
    {
        card_id = card.id;

        gameObject.GetComponent<UISprite>().spriteName = string.Format("{0}s",card.resource_prefix);
    }

    public bool is_same_card(short card_id)
    {
        return this.card_id == card_id;
    }
}

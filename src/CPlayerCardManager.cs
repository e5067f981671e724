using System.Collections.Generic;
using UnityEngine;

// The cards a player holds in a battle (ids of action and chance cards).
public class CPlayerCardManager : MonoBehaviour
{
    List<short> cards = new List<short>();

    public void clear()
    {
        cards.Clear();
    }
}

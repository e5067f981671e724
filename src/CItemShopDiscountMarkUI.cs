using UnityEngine;

// A discount mark on the shop's main menu buttons; the shop keeps a list of them but shows none yet.
public class CItemShopDiscountMarkUI : MonoBehaviour
{
}

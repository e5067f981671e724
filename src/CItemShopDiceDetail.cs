// The same detail panel, on the dice shop.
public class CItemShopDiceDetail : CItemShopCharDetail
{
}

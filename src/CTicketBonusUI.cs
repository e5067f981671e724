using UnityEngine;
using MarbleGameServer.ReferenceData;

// The sale mark of a charge ticket: shown with its percentage while the ticket is on sale.
public class CTicketBonusUI : MonoBehaviour
{
    GameObject sale_mark;
    UILabel sale_ui;

    void Awake()
    {
        sale_mark = CGameUtility.find_in(gameObject, "img_bonus");
        sale_ui = CGameUtility.find_in(gameObject, "num_bonus").GetComponent<UILabel>();
    }

    public void refresh(RefTicket refticket)
    {
        bool on_sale = refticket.sale_percentage > 0.0f;
        NGUITools.SetActive(sale_mark, on_sale);
        NGUITools.SetActive(sale_ui.gameObject, on_sale);
        sale_ui.text = string.Format("{0}%", refticket.sale_percentage);
    }
}

/*
 * Keeps the band last passed to refresh and shows its name; band stays null until refresh runs.
 */
using UnityEngine;

public class CBandSlotDefaultInfoUI : MonoBehaviour
{
    public CBand band { get; private set; }

    private UILabel band_name_ui = null;

    void Awake()
    {
        this.band_name_ui = CGameUtility.find_in(this.gameObject, "band_name").GetComponent<UILabel>();
    }

    public void refresh(CBand band)
    {
        this.band = band;
        this.band_name_ui.text = band.name;
    }
}

/*
 * Shows the full text of one license document in a scrollable panel. refresh sets the localized
 * title at once and starts a coroutine that downloads the body for the device locale, so the title
 * appears before the text. Closing hides this panel and reopens the agreement screen through
 * CLicenseUI.show.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CLicenseDetailUI : MonoBehaviour 
{
    public enum LICENSE_TYPE { EULA = 0, PRIVACY = 1 }

    UILabel title_ui;
    UILabel detail_text_ui;

    void Awake()
    {
        GameObject doc_sub = CGameUtility.find_in(gameObject, "doc_sub");
        UIButtonMessage btn = CGameUtility.find_in(doc_sub, "Button_close").AddComponent<UIButtonMessage>();
        btn.target = gameObject;
        btn.functionName = "on_close";

        title_ui = CGameUtility.find_in(doc_sub, "Label01").GetComponent<UILabel>();
        GameObject scrolllist = CGameUtility.find_in(doc_sub, "Panel_scroll_area_doc_list");
        detail_text_ui = CGameUtility.find_about_all_children(scrolllist, "Label_doc").GetComponent<UILabel>();
        detail_text_ui.text = string.Empty; // 미리 다운로드 받아 놓은 중이니까 비워주자.
    }

    void on_close()
    {
        CUIManager.get_uimanager().set_visible(UISTATE.MAIN_LICENSE_DETAIL, false);
        CLicenseUI.show();
    }

    public void refresh(LICENSE_TYPE license_type)
    {
        // The download runs alongside the title switch below. A failed download leaves the body as
        // it was, which after Awake is empty.
        StartCoroutine(download_all_text(license_type));
        switch (license_type)
        {
            case LICENSE_TYPE.EULA:
                title_ui.text = CSingletonMonobehaviour<CGameReferences>.Instance.ref_textdatas["TERMS_OF_SERVICE_EULA_SEE_ENTIRE_TITLE"].text_format;
                break;
            case LICENSE_TYPE.PRIVACY:
                title_ui.text = CSingletonMonobehaviour<CGameReferences>.Instance.ref_textdatas["TERMS_OF_SERVICE_PP_SEE_ENTIRE_TITLE"].text_format;
                break;
        }
    }

    IEnumerator download_all_text(LICENSE_TYPE license_type)
    {
        // PRIVACY selects the privacy page, and EULA or any other value selects the terms page.
        string page = license_type == LICENSE_TYPE.PRIVACY ? "privacyHtml.nx" : "termsHtml.nx";
        string url = string.Format("https://terms.example/policy/{0}?language={1}", page, CSingleton<CDeviceManager>.Instance.get_locale());
        
        using (WWW www = new WWW(url))
        {
            yield return www;

            // On any error the user gets the default message box and the body text is left as it
            // is. Leaving the using block by yield break still disposes the request.
            if (!string.IsNullOrEmpty(www.error))
            {
                CUIManager.get_uimanager().show_default_message_box();
                yield break;
            }
            detail_text_ui.text = www.text;
        }
    }
}

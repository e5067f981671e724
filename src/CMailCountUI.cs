/*
 * Shows a mail count badge: a number label over a background object, both hidden when the count is
 * zero or negative. initialize must be given both objects before refresh_mailcount is called.
 */
using UnityEngine;

public class CMailCountUI : MonoBehaviour 
{
    UILabel mail_count_ui;
    GameObject mail_count_bg;

    public void initialize(UILabel mail_count_ui, GameObject mail_count_bg)
    {
        this.mail_count_ui = mail_count_ui;
        this.mail_count_bg = mail_count_bg;
    }

    public void refresh_mailcount(int mail_count)
    {
        // 메일이 0개 이상일 때만 보이게 합니다.
        if (mail_count > 0)
        {
            NGUITools.SetActive(mail_count_ui.gameObject, true);
            NGUITools.SetActive(mail_count_bg, true);
            mail_count_ui.text = mail_count.ToString();
        }
        else
        {
            NGUITools.SetActive(mail_count_bg, false);
            NGUITools.SetActive(mail_count_ui.gameObject, false);
        }
    }
}

using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CGameLoadingUI : MonoBehaviour
{
    UISlider loading_bar;
    CLoadingStatusTextUI status_text_ui;
    UILabel copyright_text;
    UILabel corp_text;
    UILabel downloading_text;

    GameObject black_bar;

    /// <summary>
    /// Target of the last update_progress call, used as the start of the next easing.
    /// </summary>
    float prev_slider_val;
    public enum LOADING_STATUS
    {
        DOWNLOADING = 0,
        LOCAL_LOADING,
        MAKE_RESOURCE,
    }

    void Awake()
    {
        gameObject.AddComponent<CClientVersionUI>();
        status_text_ui = gameObject.AddComponent<CLoadingStatusTextUI>();
        copyright_text = CGameUtility.find_in(gameObject, "Label01").GetComponent<UILabel>();
        corp_text = CGameUtility.find_in(gameObject, "Label02").GetComponent<UILabel>();
        downloading_text = CGameUtility.find_in(gameObject, "Label03").GetComponent<UILabel>();
        loading_bar = CGameUtility.find_in(gameObject, "load_Scroll Bar01").GetComponent<UISlider>();
        black_bar = CGameUtility.find_in(gameObject, "SlicedSprite02");
    }
    
    public void update_progress(float progress, int current, int total_count, bool is_cached, float fake_duration)
    {
        if (is_cached == true)
        {
            change_status(LOADING_STATUS.LOCAL_LOADING);
        }
        else
        {
            change_status(LOADING_STATUS.DOWNLOADING);
        }
        // E.g. current 3 and total_count 4 give 0.75; the float casts keep integer division from
        // truncating this to 0.
        float target = (float)current / (float)total_count;

        // Only one easing runs at a time; an unfinished one is stopped, so the bar jumps to the
        // previous target before easing on.
        StopAllCoroutines();
        StartCoroutine(begin_smooth_bar(loading_bar, prev_slider_val, target, fake_duration));
        prev_slider_val = target;
    }

    IEnumerator begin_smooth_bar(UISlider bar, float prev, float target, float duration)
    {   
        bar.sliderValue = prev;
        float begin = Time.time;
        while (true)
        {
            float elapsed = Time.time - begin;
            // Fraction of duration elapsed; e.g. prev 0.2, target 0.6 and duration 1 give 0.4
            // after half a second, and the loop ends once the fraction reaches 1, after Lerp has
            // set exactly the target.
            float current = elapsed / duration;
            bar.sliderValue = Mathf.Lerp(prev, target, current);
            if (current >= 1.0f)
                yield break;
            yield return 0;
        }
    }

    public void change_status(LOADING_STATUS status)
    {
        string ui_key=string.Empty;
        switch (status)
        {
            case LOADING_STATUS.DOWNLOADING:
                ui_key = "UI_LOADING_DOWNLOAD";
                break;
            case LOADING_STATUS.LOCAL_LOADING:
                ui_key = "UI_LOADING_CHECK";
                break;
        }
        downloading_text.text = CSingletonMonobehaviour<CGameReferences>.Instance.ref_textdatas[ui_key].text_format;
    }

    void show_only_text()
    {

    }
    public void hide()
    {
        status_text_ui.set_visible(false);
        NGUITools.SetActive(loading_bar.gameObject, false);
        NGUITools.SetActive(black_bar, false);
        NGUITools.SetActive(downloading_text.gameObject, false);
    }
    public void show()
    {
        status_text_ui.set_visible(true);
        NGUITools.SetActive(loading_bar.gameObject, true);
        NGUITools.SetActive(black_bar, true);
        NGUITools.SetActive(downloading_text.gameObject, true);
    }
    public void initialize_text()
    {
        
        copyright_text.text = CSingletonMonobehaviour<CGameReferences>.Instance.ref_textdatas["MAIN_UI_COPYRIGHT_TEXT_F"].text_format;
        corp_text.text = CSingletonMonobehaviour<CGameReferences>.Instance.ref_textdatas["MAIN_UI_COPYRIGHT_TEXT_B"].text_format;
    }
}

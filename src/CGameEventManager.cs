using UnityEngine;

// 게임 이벤트: 배틀을 몇 판 마치고 메인으로 돌아오면 한 번 마켓 리뷰를 부탁한다.
public class CGameEventManager
{
    private const string PLAYED_COUNT_KEY = "market_review_played_count";
    private const int REVIEW_PLAYED_COUNT = 5;

    public void check_market_review_event()
    {
        int played_count = PlayerPrefs.GetInt(PLAYED_COUNT_KEY, 0) + 1;
        PlayerPrefs.SetInt(PLAYED_COUNT_KEY, played_count);
        PlayerPrefs.Save();

        if (played_count != REVIEW_PLAYED_COUNT)
        {
            return;
        }

        CMessageBoxTwoButtons.show_msgbox_by_textcode("UI_MARKET_REVIEW", () =>
        {
            CAndroidManager.Call("open_market_review");
        });
    }
}

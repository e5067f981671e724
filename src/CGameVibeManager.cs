using MarbleGameServer;
using UnityEngine;

public class CGameVibeManager : CSingletonMonobehaviour<CGameVibeManager>
{
    /// <summary>
    /// Any state other than OFF counts as on.
    /// </summary>
    private bool is_option_on()
    {
        // 옵션이 켜져있는지 체크
        if (
            CSingleton<CGameOptionSaver>.Instance.get_state(OPTION_TYPE.VIBES)
            == CToggleButton.STATE.OFF
        )
            return false;

        return true;
    }

    /// <summary>
    /// Codes missing from ref_vibes never vibrate, which also keeps the indexer in vibe from
    /// throwing on an unknown key.
    /// </summary>
    private bool is_available(VIBE_CODES code)
    {
        // 바이브 옵션이 켜져있는지 체크
        if (!is_option_on())
            return false;

        // 바이브 레퍼런스가 해당 VIBE_CODES를 가지고 있는지 체크
        if (!CSingletonMonobehaviour<CGameReferences>.Instance.ref_vibes.ContainsKey(code))
            return false;

        return true;
    }

    /// <param name="owner_index">The one who data belongs to</param> <param name="victim_index">The one who data is applied to</param>
    public void vibe(VIBE_CODES code, byte owner_index = byte.MaxValue, byte victim_index = byte.MaxValue)
    {
        // Each matching branch returns, so one call vibrates at most once; all takes precedence
        // over the owner and victim checks.
        if (!is_available(code))
            return;

        // 해당 VIBE_CODES에 대한 바이브를 출력해도 되는지 확인하기 위한 변수를 가져옴
        var ref_vibe = CSingletonMonobehaviour<CGameReferences>.Instance.ref_vibes[code];

        // 다른 변수 상관없이 출력
        if (ref_vibe.all == 1)
        {
            Handheld.Vibrate();
            return;
        }

        // data owner가 Me(Client User)일 경우 출력
        if (
            ref_vibe.me == 1
            && owner_index == CSingletonMonobehaviour<CGameBoardManager>.Instance.play_ui.player_me_index
        )
        {
            Handheld.Vibrate();
            return;
        }

        // data victim이 Me(Client User)일 경우 출력
        if (
            ref_vibe.other == 1
            && victim_index == CSingletonMonobehaviour<CGameBoardManager>.Instance.play_ui.player_me_index
        )
        {
            Handheld.Vibrate();
            return;
        }
    }

    /// <summary>
    /// 찬스 카드 ui가 출력될 때, 해당 찬스 카드가 주인이 누군지 아직은 알 수 없기 때문에 따로 바이브 코드 자체가 호출될 경우 바이브가 출력
    /// </summary>
    public void vibe_for_chance_card()
    {
        // Skips the ref_vibes lookup, so only the option gates this vibration.
        if (!is_option_on())
            return;

        Handheld.Vibrate();
    }
}

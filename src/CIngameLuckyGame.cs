/*
 * Drives the lucky-number dice mini-game screen. Awake binds three lucky slots, three user slots
 * and their effects from named children. begin switches the camera and UI, stores the rolling
 * player and calls refresh, which fills the labels from the board's dice game manager and reveals
 * the lucky numbers while the playdata dispatcher is locked. Each roll notification runs a
 * coroutine that animates the dice, shows the rolled number and highlights a match. It then either
 * re-enables rolling or, after the third roll, shows the prize and returns control to the board.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MarbleGameServer.BattlePlay.MiniGame;

public class CIngameLuckyGame : MonoBehaviour
{
    /// <summary>
    /// Index of the player who is rolling; begin, on_roll_notify and update_gameinfo overwrite it,
    /// and ami_hero compares it with the local player.
    /// </summary>
    byte hero_player_index;
    UILabel cost_ui;
    UILabel remain_count;
    UILabel result_prize;
    CMiniGameRemainTimeUI remain_time_ui;    

    List<CMiniGameLuckyNumberUI> luckynumbers_ui;
    List<CMiniGameLuckyNumberUI> usernumbers_ui;
    List<CTweenEffectUI> luckynumber_effects;
    List<CTweenEffectUI> usernumber_effects;

    CMiniGameRollNumberUI rollnumber_ui;
    CMiniGameRollButtonUI rollbutton;

    CMiniGamePrizeListUI prize_list_ui; 

    void Awake()
    {
        cost_ui = CGameUtility.find_in(gameObject, "num_cost_01").GetComponent<UILabel>();
        remain_count = CGameUtility.find_in(gameObject, "num_002").GetComponent<UILabel>();
        result_prize = CGameUtility.find_in(gameObject, "num_receive_result").GetComponent<UILabel>();
        // Added to this same object, so the countdown's SendMessage("on_timeout") reaches
        // on_timeout here.
        remain_time_ui = gameObject.AddComponent<CMiniGameRemainTimeUI>();

        rollnumber_ui = CGameUtility.find_in(gameObject, "roll_num").AddComponent<CMiniGameRollNumberUI>();
        luckynumbers_ui = new List<CMiniGameLuckyNumberUI>();
        usernumbers_ui = new List<CMiniGameLuckyNumberUI>();
        luckynumber_effects = new List<CTweenEffectUI>();
        usernumber_effects = new List<CTweenEffectUI>();
        // Slot names carry a three-digit index: for i = 0 the lucky slot is roll_num_001 and the
        // user slot roll_num_101, and each has a matching _ef effect object.
        for (int i = 0; i < 3; ++i)
        {
            luckynumbers_ui.Add(CGameUtility.find_in(gameObject, string.Format("roll_num_{0:D3}", i + 1)).AddComponent<CMiniGameLuckyNumberUI>());
            usernumbers_ui.Add(CGameUtility.find_in(gameObject, string.Format("roll_num_1{0:D2}", i + 1)).AddComponent<CMiniGameLuckyNumberUI>());
            luckynumber_effects.Add(CGameUtility.find_in(gameObject, string.Format("roll_num_{0:D3}_ef", i + 1)).AddComponent<CTweenEffectUI>());
            usernumber_effects.Add(CGameUtility.find_in(gameObject, string.Format("roll_num_1{0:D2}_ef", i + 1)).AddComponent<CTweenEffectUI>());
        }

        rollbutton = CGameUtility.find_in(gameObject, "Button_roll").AddComponent<CMiniGameRollButtonUI>();

        prize_list_ui = gameObject.AddComponent<CMiniGamePrizeListUI>();
    }    

    public void begin(byte hero_player_index)
    {
        CSingletonMonobehaviour<CCameraUtil>.Instance.change_to_luckygame_camera();
        CSingletonMonobehaviour<CGameBoardManager>.Instance.play_ui.set_visible(false);

        CUIManager.get_uimanager().set_visible(UISTATE.INGAME_LUCKY_GAME, true);

        this.hero_player_index = hero_player_index;
        refresh();
    }

    public void on_roll_notify(byte hero_index, byte roll_count)
    {
        this.hero_player_index = hero_index;
        // roll_count is 1-based, so the first roll (1) uses slot 0; a count of 0 would wrap to 255
        // in the byte cast.
        byte roll_index = (byte)(roll_count - 1);      
        StartCoroutine(begin_roll_notify(roll_index));
    }

    IEnumerator begin_roll_notify(byte roll_index)
    {
        CDiceGameManager dicegame_manager = CSingletonMonobehaviour<CGameBoardManager>.Instance.dicegame_manager;
        CPlayer hero = CSingleton<CPlayerManager>.Instance.get_player(hero_player_index);       
        // Waits out the one-second dice animation before the remaining count and the rolled number
        // change.
        yield return StartCoroutine(dice_action(hero, dicegame_manager.user_dices[roll_index]));
        refresh_remain_count();

        short number = dicegame_manager.user_numbers[roll_index];
        // The rolled number shows in the centre for one second, then moves into its user slot and
        // the centre display is hidden.
        rollnumber_ui.refresh(number);
        rollnumber_ui.gameObject.SetActive(true);
        yield return new WaitForSeconds(1.0f);
        usernumbers_ui[roll_index].refresh(number);
        usernumbers_ui[roll_index].play();
        rollnumber_ui.gameObject.SetActive(false);

        // A negative index means no lucky number matched; otherwise the matched lucky slot, its
        // effect and the user slot's effect all play.
        int matched_luckynumber_index = dicegame_manager.find_matched_index(roll_index);
        if (matched_luckynumber_index >= 0)
        {
            luckynumber_effects[matched_luckynumber_index].play();
            usernumber_effects[roll_index].play();
            luckynumbers_ui[matched_luckynumber_index].play();
        }        
        yield return new WaitForSeconds(1.0f);

        // Roll indexes 0 and 1 unlock the dispatcher and restart the button and timer for the next
        // roll; index 2 is the third and last roll and ends the game.
        if (roll_index < 2)
        {
            CSingleton<CPlaydataDispatcher>.Instance.unlock();
            refresh_rollbutton();
        }
        else
        {
            result_prize.text = CGameUtility.convert_to_comma(dicegame_manager.result_benefit);
            NGUITools.SetActive(result_prize.gameObject, true);
            yield return new WaitForSeconds(2.0f);

            CUIManager.get_uimanager().set_visible(UISTATE.INGAME_LUCKY_GAME, false);
            CSingletonMonobehaviour<CGameBoardManager>.Instance.play_ui.set_visible(true);
            CSingletonMonobehaviour<CCameraUtil>.Instance.change_to_topview();          
            // Only the rolling player's client reports the mini-game as finished, but every client
            // sends the finish behaviour and unlocks the dispatcher.
            if (ami_hero())
            {
                CSingletonMonobehaviour<CBattlePlaydataSender>.Instance.send_minigame_finished();
            }
            CSingletonMonobehaviour<CGameBoardManager>.Instance.send_finish_behaviour();
            // The unlock comes last, after the UI, camera and board are back to normal play.
            CSingleton<CPlaydataDispatcher>.Instance.unlock();
        }
    }

    IEnumerator dice_action(CPlayer hero, CPairDice dices)
    {
        List<short> dice_numbers = new List<short>();
        dice_numbers.Add(dices.number1);
        dice_numbers.Add(dices.number2);
        // The pair's two numbers go to the dice manager as a list, together with the hero's UI
        // slot and dice group.
        CSingletonMonobehaviour<CDiceManager>.Instance.roll_for_minigame(hero.ui_slot_index, hero.Refdice.group_id, dice_numbers);
        yield return new WaitForSeconds(1.0f);
    }

    void refresh()
    {
        CDiceGameManager dicegame_manager = CSingletonMonobehaviour<CGameBoardManager>.Instance.dicegame_manager;
        cost_ui.text = CGameUtility.convert_to_comma(dicegame_manager.cost);

        // The loop runs over lucky_numbers.Length while the slot lists hold three entries, so the
        // manager's arrays must not be longer than three.
        for (int i = 0; i < dicegame_manager.lucky_numbers.Length; ++i)
        {
            luckynumbers_ui[i].refresh(dicegame_manager.lucky_numbers[i]);
            // Slots are filled but left hidden; play() activates them later.
            luckynumbers_ui[i].gameObject.SetActive(false);

            usernumbers_ui[i].refresh(dicegame_manager.user_numbers[i]);
         }
        usernumbers_ui.ForEach(obj => obj.gameObject.SetActive(false));

        rollnumber_ui.gameObject.SetActive(false);

        // The button reappears after 3 seconds, after the lucky-number reveal, which takes 0.5 + 3
        // × 0.5 = 2 seconds.
        NGUITools.SetActive(rollbutton.gameObject, false);
        StartCoroutine(CHelper.waiting_and(3.0f, () =>
        {
            refresh_rollbutton();
        }));

        luckynumber_effects.ForEach(obj => obj.gameObject.SetActive(false));
        usernumber_effects.ForEach(obj => obj.gameObject.SetActive(false));
        NGUITools.SetActive(result_prize.gameObject, false);

        prize_list_ui.refresh();
        refresh_remain_count();

        StartCoroutine(begin_luckynumber_action());
    }   
 
    IEnumerator begin_luckynumber_action()
    {
        // The dispatcher stays locked for the whole reveal and is unlocked once the last slot has
        // played.
        CSingleton<CPlaydataDispatcher>.Instance.lock_on();

        yield return new WaitForSeconds(0.5f);
        foreach (var obj in luckynumbers_ui)
        {
            obj.play();
            yield return new WaitForSeconds(0.5f);
        }        
        CSingleton<CPlaydataDispatcher>.Instance.unlock();
    }

    void refresh_rollbutton()
    {
        // Only the rolling player sees the button, but the countdown restarts on every client.
        NGUITools.SetActive(rollbutton.gameObject, ami_hero());
        remain_time_ui.restart();
    }

    bool ami_hero()
    {
        return CSingletonMonobehaviour<CGameBoardManager>.Instance.play_ui.is_me(hero_player_index);
    }

    public void refresh_remain_count()
    {
        remain_count.text = CSingletonMonobehaviour<CGameBoardManager>.Instance.dicegame_manager.calc_remain_count().ToString();
    }

    public void on_timeout()
    {
        // When the countdown expires, only the rolling player's client presses roll automatically;
        // on_roll itself ignores an inactive button.
        if (ami_hero())
        {
            rollbutton.on_roll();
        }
    }

    //---------------------------------------------------------------------------
    // 게임서버에 패킷보낼 때에만!
    public void on_sent_onetime()
    {
        // Stops the countdown so it cannot fire on_timeout after the roll has already been sent.
        remain_time_ui.StopAllCoroutines();
    }

    public void update_gameinfo(CPacketParser parser)
    {
        // The starting player index is popped first, and overwrite reads the rest of the packet,
        // so the order of these two calls matters.
        byte start_player_index = (byte)parser.pop();
        CSingletonMonobehaviour<CGameBoardManager>.Instance.dicegame_manager.overwrite(parser);

        // begin hides every user slot, so the loop below shows again the numbers already rolled;
        // for example, a roll count of 2 shows slots 0 and 1.
        CUIManager.get_uimanager().get_object(UISTATE.INGAME_LUCKY_GAME).GetComponent<CIngameLuckyGame>().begin(start_player_index);

        byte dice_roll_count = CSingletonMonobehaviour<CGameBoardManager>.Instance.dicegame_manager.player_roll_count;
        for (byte i = 0; i < dice_roll_count; ++i)
        {
            usernumbers_ui[i].refresh(CSingletonMonobehaviour<CGameBoardManager>.Instance.dicegame_manager.user_numbers[i]);
            NGUITools.SetActive(usernumbers_ui[i].gameObject, true);
        }
    }
}

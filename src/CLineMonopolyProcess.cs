/*
 * Handles line-monopoly play data. A plain monopoly update goes to the board's play UI. An alert
 * runs a three-second presentation: top view, brightened completed lines, a popup, and a rotated
 * effect on each block. During it the play-data dispatcher is locked, and it is unlocked when the
 * presentation ends.
 */
using MarbleGameServer.ReferenceData;
using System.Collections.Generic;
using UnityEngine;
using MarbleGameServer.BattlePlay;

public class CLineMonopolyProcess : CSingletonMonobehaviour<CLineMonopolyProcess> {

    public void on_recv(PLAY_DATA_TYPE type, CPacketParser parser)
    {
        switch (type)
        {
            case PLAY_DATA_TYPE.LINE_MONOPOLY:
                {
                    CSingletonMonobehaviour<CGameBoardManager>.Instance.play_ui.on_linemonopoly(parser);
                    break;
                }
            case PLAY_DATA_TYPE.LINE_MONOPOLY_ALERT:
                {
                    on_monopoly_alert(parser);
                    break;
                }
        }
    }

    void on_monopoly_alert(CPacketParser parser)
    {
        // Locked until the delayed callback below calls unlock, so no further play data is handled
        // mid-presentation.
        CSingleton<CPlaydataDispatcher>.Instance.lock_on();


        List<byte> complete_sections = new List<byte>();
        List<short> monopolied_blocknumbers = new List<short>();
        // Packet layout: one byte count followed by that many short block numbers.
        byte complete_blocknumber_count = parser.pop_as<byte>();

        for (byte i = 0; i < complete_blocknumber_count; ++i)
        {
            short mono_block = parser.pop_as<short>();
            monopolied_blocknumbers.Add(mono_block);
            // Two blocks in the same section add that section twice, so its cities are brightened
            // twice.
            complete_sections.Add(CGameUtility.get_block_section(mono_block));
        }
        
        CSingletonMonobehaviour<CCameraUtil>.Instance.change_to_topview();
        CSingletonMonobehaviour<CGameBoardManager>.Instance.restore_all_to_color(true);

        complete_sections.ForEach(line_number =>
        {
            // Sections are used 1-based here and cities_of_line is indexed from 0. For example,
            // section 1 reads entry 0.
            List<RefBlock> complete_cities = CSingletonMonobehaviour<CGameReferences>.Instance.dataset_by_mapstyle[CSingletonMonobehaviour<CGameBoardManager>.Instance.battle_grade.map_code].block_datas.cities_of_line[line_number - 1];

            CSingletonMonobehaviour<CGameBoardManager>.Instance.set_cities_to_brightly(complete_cities);
        });

        CUIManager.get_uimanager().set_visible(UISTATE.POPUP_MONOPOLY_ALERT, true);

        monopolied_blocknumbers.ForEach(block_number=>
            {
                var effect = CSingletonMonobehaviour<CEffectManager>.Instance.play("MONOPOLY", CSingletonMonobehaviour<CGameBoardManager>.Instance.get_tile(
                        MarbleGameServer.ReferenceData.LOAD_TYPE.main, block_number).transform.position);

                // Turns each effect to match its block's angle on the board.
                float rotate_angle = CGameBoardManager.get_block_angle_for_effect(block_number);

                effect.gameObject.transform.rotation = Quaternion.AngleAxis(rotate_angle, Vector3.up);
            });

        // After 3 seconds the colours, block positions and popup are restored before the
        // dispatcher is unlocked.
        StartCoroutine(CHelper.waiting_and(3f, () => {

            CSingletonMonobehaviour<CGameBoardManager>.Instance.restore_all_to_color(false);
            CSingletonMonobehaviour<CGameBoardManager>.Instance.restore_all_blockposition();
            CUIManager.get_uimanager().set_visible(UISTATE.POPUP_MONOPOLY_ALERT, false);
            CSingleton<CPlaydataDispatcher>.Instance.unlock();

        }));
        
    }

}

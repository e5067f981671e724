using UnityEngine;
using System.Collections.Generic;
using MarbleGameServer.ReferenceData;

public class CCharacterViewManager : CSingletonMonobehaviour<CCharacterViewManager>
{
    // character position 을 3 개 이상하는 데에는 이유가 있다.
    //
    //  왜냐하면 3d 인벤토리에서, 아이템의 두명의 캐릭터가 켜진상황에서 스와이프하여 이미 보이는 캐릭터가 있다면
    //
    //  두개의 캐릭터가 그대로 killed 되지 않고 남아있는 상황이 발생할수 있다.
    //
    //  이러한 상황을 원천봉쇄하기 위해 우리는 캐릭터의 위치를 3개 이상해 줌으로서, 해당 문제 발생의 여지를 줄인다.
    //
    
    static readonly int MAX_STAGE_COUNT_AT_SAME_TIME = 4;

    /// <summary>
    /// Holds MAX_STAGE_COUNT_AT_SAME_TIME stages, so stage_index in change must be 0 to 3.
    /// </summary>
    [SerializeField]
    public List<CCharacter3DStage>      stages;
    public void initialize()
    {
        stages = new List<CCharacter3DStage>();

        GameObject template = (Instantiate(Resources.Load("Export/3D_UI"))) as GameObject;

        for (int i = 0; i < MAX_STAGE_COUNT_AT_SAME_TIME; ++i)
        {
            GameObject inst = (Instantiate(template)) as GameObject;
            // Each stage gets its own x offset, e.g. stage 3 sits at (6, 2000, 0).
            inst.transform.position = new Vector3(i * 2, 2000, 0);
            inst.transform.localScale = Vector3.one;

            CCharacter3DStage stage = inst.AddComponent<CCharacter3DStage>();
            stages.Add(stage);
        }

        // The template only serves as a source for copies; deactivating it keeps it from
        // rendering.
        template.SetActive(false);
    }
    /// <summary>
    /// Creates each character once and returns it hidden to the pool.
    /// </summary>
    private void load_all_characters()
    {
        CSingletonMonobehaviour<CGameReferences>.Instance.characters_list.ForEach(refchar =>
        {
            var player_obj = CSingleton<CPlayerManager>.Instance.create_player(refchar.id, 0);
            player_obj.set_visible(false);
            CSingleton<CPlayerManager>.Instance.back_to_pool(player_obj);
        });
    }
    public void change(int stage_index, short char_idx, float scale, UITexture uitexture)
    {
        //이전에 화면에 보이던 캐릭터 제거
        hide_latest_player(stage_index);

        CPlayer player_obj = CSingleton<CPlayerManager>.Instance.create_player(char_idx, 0);

        stages[stage_index].set_player_position_to(player_obj, scale);

        // Points the UI texture at this stage's material, so it shows that stage's camera output.
        uitexture.material = stages[stage_index].charview_material;
    }
    public void hide_latest_player(int stage_index)
    {
        stages[stage_index].hide_latest_player();
    }
    public void return_all_players_to_pool()
    {
        stages.ForEach(obj => obj.hide_latest_player());
    }
}

/*
 * Holds one off-screen 3D stage whose camera renders into its own render texture, exposed through
 * its own material. set_player_position_to shows a player in idle, turns it 180 degrees about the
 * up axis, places it on the char_position marker at the given uniform scale and remembers it.
 * hide_latest_player hides that player and returns it to the player pool.
 */
using UnityEngine;

public class CCharacter3DStage : MonoBehaviour 
{
    private Transform               foot_position;
    private CPlayer prev_player_obj;
    private RenderTexture           charview_texture;

    public Material                 charview_material { get; private set; }


    private void Awake()
    {
        // Both assets are instantiated, so each stage gets its own copy of the material and render
        // texture instead of sharing the loaded ones.
        charview_material = (Instantiate(Resources.Load("Materials/ui_char_texture_material"))) as Material;
        charview_texture = (Instantiate(Resources.Load("Materials/ui_char_texture"))) as RenderTexture;
        charview_material.mainTexture = charview_texture;


        Camera cam = CGameUtility.find_in(gameObject, "3D Camera").camera;
        cam.targetTexture = charview_texture;

        prev_player_obj = null;
    }
    public void set_player_position_to(CPlayer player, float scale)
    {
        player.set_visible(true);        
        player.play_animation(ANIMATION_TYPE.IDLE);
        player.transform.rotation = Quaternion.AngleAxis(180, Vector3.up);
        foot_position = CGameUtility.find_in(gameObject, "char_position").transform;
        player.transform.position = foot_position.localPosition + gameObject.transform.position;
        player.transform.localScale = new Vector3(scale, scale, scale);

        prev_player_obj = player;
    }
    public void hide_latest_player()
    {
        if (prev_player_obj != null)
        {
            prev_player_obj.set_visible(false);
            CSingleton<CPlayerManager>.Instance.back_to_pool(prev_player_obj);
            prev_player_obj = null;
        }
    }
}

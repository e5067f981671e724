using UnityEngine;

// What the battle camera looks at: the whole board from above, or one player.
public class CBattleCamera
{
    public void reset()
    {
        CSingletonMonobehaviour<CCameraUtil>.Instance.change_camera_type(CCameraUtil.CAMERA_TYPE.FOLLOW);
        CSingletonMonobehaviour<CCameraUtil>.Instance.change_to_topview();
    }

    public void change_target(Transform target)
    {
        CSingletonMonobehaviour<CCameraUtil>.Instance.change_to_follow_view(target);
    }

    // the winner's close-up under the game result: nothing moves the camera any more
    public void lockon_game_result(Transform target)
    {
        change_target(target);
        CSingletonMonobehaviour<CCameraUtil>.Instance.change_camera_type(CCameraUtil.CAMERA_TYPE.FIXED);
    }
}

/*
 * Switches the main camera between following a piece, a zoomed-out top view and a fixed mini-game
 * view. Field-of-view changes are tweened by iTween, which calls fov_update by name on this object
 * with each value, using the easing and duration from CCameraEasingUtility. Target following is
 * handed to the CSmoothFollow component on Camera.main. Once cam_type is FIXED, zoom_in and
 * zoom_out do nothing and enable_touch_and_drag keeps following off until change_camera_type sets
 * another type.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CCameraUtil : CSingletonMonobehaviour<CCameraUtil>
{
	public enum CAMERA_TYPE
	{
		FOLLOW 		= 0,
		FIXED		= 1,
	};

	private CAMERA_TYPE cam_type;
	public CAMERA_TYPE CamType { get { return cam_type; } }

	// zoom-out일 때 카메라가 가야할 전체적인 방향으로서의 position이다. player_count에 따라서 제각기 다른데 이를 관리하는 dictionary다
	private Dictionary<byte, Vector3> zoomout_camera_position;

	// 탑뷰 시점에서 카메라가 바라볼 더미 객체
	private GameObject topview_target;

	private void Awake()
	{
		topview_target = new GameObject("DummyCamera");
		topview_target.transform.position = Vector3.zero;

		cam_type = CAMERA_TYPE.FOLLOW;

		zoomout_camera_position = new Dictionary<byte, Vector3>();
		// Only player counts 2 and 4 have entries; get_camera_position_for_zoomout throws
		// KeyNotFoundException for any other count.
		zoomout_camera_position.Add(2, new Vector3(0.0f, 3.96f, -3.88f));
		zoomout_camera_position.Add(4, new Vector3(0.0f, 3.844905f, -3.194372f));

		// The dummy target starts at the four-player zoom-out position whatever the room's player
		// count.
		topview_target.transform.position = zoomout_camera_position[4];
	}

	/// <summary>
	/// 카메라 줌아웃됐을 때 향해야 할 시점(게임방의 player_count에 따라 달라짐)
	/// </summary>
	/// <returns>The camera position for zoomout.</returns>
	public Vector3 get_camera_position_for_zoomout()
	{
		return zoomout_camera_position[CSingletonMonobehaviour<CGameBoardManager>.Instance.battle_grade.player_count];
	}

	public void refresh_current_position(Vector3 pos)
	{
		Camera.main.GetComponent<CSmoothFollow>().refresh_prev_position(pos);
	}

	private void lookat_to_center()
	{
		Camera.main.GetComponent<CSmoothFollow>().change_target(topview_target.transform);
	}

	/// <summary>
	/// 탑뷰 뷰로 전환
	/// </summary>
	public void change_to_topview()
	{
		// An iTween component on this object means a tween is still running, so a second top-view
		// request is ignored.
		if(GetComponent<iTween>() != null)
		{
			return ;
		}

		lookat_to_center();

		Hashtable tween_params = new Hashtable();
		tween_params.Add("from", Camera.main.fieldOfView);
		tween_params.Add("to", CCameraZoomModifier.get_zoomout_val());
		tween_params.Add("easetype", CSingletonMonobehaviour<CCameraEasingUtility>.Instance.easing_type);
		// iTween invokes this method name with each interpolated value, so renaming fov_update
		// breaks the tween.
		tween_params.Add("onupdate", "fov_update");
		tween_params.Add("time", CSingletonMonobehaviour<CCameraEasingUtility>.Instance.duration);
		iTween.ValueTo(gameObject, tween_params);
	}

	private void position_update(Vector3 pos)
	{
		Camera.main.transform.position = pos;
	}
	
	private void fov_update(float fov)
	{
		Camera.main.fieldOfView = fov;
	}

	/// <summary>
	/// 자기 말을 타겟팅 하는 시점으로 재전환
	/// </summary>
	public void change_to_follow_view(Transform target)
	{
		Camera.main.GetComponent<CSmoothFollow>().begin_follow(target);
	}

	/// <summary>
	/// Changes to normalview.
	/// </summary>
	public void change_to_normalview()
	{
		enable_touch_and_drag(false);
		Camera.main.fieldOfView = CCameraZoomModifier.get_zoomout_val();
	}
	
	public void zoom_in()
	{
		if(cam_type == CAMERA_TYPE.FIXED)
		{
			return ;
		}

		Hashtable tween_params = new Hashtable();
		tween_params.Add("from", Camera.main.fieldOfView);
		tween_params.Add("to", CCameraZoomModifier.get_zoomin_val());
		tween_params.Add("easetype", CSingletonMonobehaviour<CCameraEasingUtility>.Instance.easing_type);
		tween_params.Add("onupdate", "fov_update");
		tween_params.Add("time", CSingletonMonobehaviour<CCameraEasingUtility>.Instance.duration);
		iTween.ValueTo(gameObject, tween_params);
	}
	
	public void zoom_out()
	{		
		if(cam_type == CAMERA_TYPE.FIXED)
		{
			return ;
		}

		// Position is set directly, without a tween, before the field of view is widened.
		Camera.main.transform.position = get_camera_position_for_zoomout();

		enable_touch_and_drag(false);
		Camera.main.fieldOfView = CCameraZoomModifier.get_zoomout_val();
	}
	
	/// <summary>
	/// 미니게임카메라로 전환
	/// </summary>
	public void change_to_luckygame_camera()
	{
		// Running tweens are stopped first so a pending fov_update cannot overwrite the field of
		// view set below.
		iTween.Stop(gameObject);
		iTween.Stop(Camera.main.GetComponent<CSmoothFollow>().gameObject);
		cam_type = CAMERA_TYPE.FIXED;
		enable_touch_and_drag(false);
		Camera.main.fieldOfView = CCameraZoomModifier.get_zoomout_val();
		Camera.main.transform.position = new Vector3(3.1f, -67.0f, -42.0f);
		Camera.main.transform.eulerAngles = new Vector3(36.0f, 0.0f, 0.0f);
	}

	public void change_camera_type(CAMERA_TYPE type)
	{
		cam_type = type;
	}

	/// <summary>
	/// 화면전환을 위한 터치/드래그 핸들링 기능 등을 활성화
	/// </summary>
	/// <param name="flag">If set to <c>true</c> flag.</param>
	public void enable_touch_and_drag(bool flag)
	{
		if(cam_type == CAMERA_TYPE.FIXED)
		{
			Camera.main.GetComponent<CSmoothFollow>().enabled = false;
			return ;
		}

		// The flag is inverted: enabling touch and drag turns smooth follow off, and false turns
		// it back on.
		Camera.main.GetComponent<CSmoothFollow>().enabled = !flag;
	}
}

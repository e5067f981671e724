/*
 * One flying money piece: move starts an iTween value tween from the object's position to the
 * target player's UI slot over 0.7 s. itween_update applies each tweened value to the position,
 * and the object is deactivated once the same duration has passed.
 */
using System.Collections;
using UnityEngine;

// 돈이 날아갈때 한개의 단위
public class CMoneyEffectElement : MonoBehaviour
{
	private Transform tr;

	void Awake()
	{
		tr = gameObject.transform;
	}

	public void move(CPlayer target)
	{
		StartCoroutine(begin_scenario(target));
	}

	IEnumerator begin_scenario(CPlayer target)
	{
		float duration = 0.7f;
		Hashtable args = new Hashtable();
		args.Add("from", gameObject.transform.position);
		args.Add("to", CSingletonMonobehaviour<CGameBoardManager>.Instance.play_ui.find_ui_slot(target).transform.position);
		args.Add("easetype", iTween.EaseType.easeInExpo);
		args.Add("onupdate", "itween_update");
		args.Add("time", duration);
        iTween.ValueTo(gameObject, args);

		yield return new WaitForSeconds(duration);

        NGUITools.SetActive(gameObject, false);
	}
	
	void itween_update(Vector3 pos)
    {
		tr.position = pos;
    }
}

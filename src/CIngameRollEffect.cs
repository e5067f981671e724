/*
 * Drives the dice roll gauge. Pressing starts a coroutine that fills the gauge in step with the
 * effect animation: up to full in the first half of the clip, back to empty in the second, and
 * repeating until stopped. Releasing over the roll or skill button freezes the gauge where it is,
 * so get_percentage can read that fill as 0–100; releasing anywhere else hides it.
 */
using UnityEngine;
using System.Collections;
using MarbleGameServer.ReferenceData;


public class CIngameRollEffect : MonoBehaviour
{
	private GameObject effect = null;
	private UIFilledSprite gauge = null;
	private float half_length = 0f;
	private	float full_length = 0f;
	private AnimationState effect_state = null;


	void Awake()
	{
		effect = CGameUtility.find_in( this.gameObject, "gauge_ef" );
		gauge = CGameUtility.find_in( this.gameObject, "gauge_fill" ).GetComponent<UIFilledSprite>();

		// Half the clip length is the time the gauge takes to fill; speeding the clip up by 15%
		// also shortens each cycle in real time.
		effect_state = effect.animation["dice_guage_a001"];
		half_length = effect_state.length * 0.5f;
		full_length = effect_state.length;
		effect_state.wrapMode = WrapMode.Once;
		effect_state.speed = effect_state.speed * 1.15f;
	}


	public Vector3 get_effect_position()
	{
		return effect.transform.position;
	}


	public void pressed( bool state )
	{
		show_gauge();
		StartCoroutine( this.play() );
	}


	public void released()
	{
		RaycastHit hit;
		// A release over either button pauses, keeping the fill amount for get_percentage; any
		// other release clears it.
		if( CUIManager.get_uimanager().get_rayinfo(out hit) )
		{
			if( hit.transform.name == "Button_roll" ||
				hit.transform.name == "Button_skill" )
			{
				this.pause();
				return;
			}
		}

		hide_gauge_effect();
	}


	public void hide_gauge_effect()
	{
		NGUITools.SetActive( effect, false );
		StopAllCoroutines();
		gauge.fillAmount = 0f;

		// In tutorial mode the gauge object stays active until the dice control step has
		// succeeded.
		if( CSingletonMonobehaviour<CGameBoardManager>.Instance.is_tutorial_mode() &&
			CSingletonMonobehaviour<CTutorialManager>.Instance.is_succeeded_dicecontrol() == false )
			return;

		NGUITools.SetActive( this.gameObject, false );
	}


	public void show_only_background()
	{
		NGUITools.SetActive( this.gameObject, true );
		NGUITools.SetActive( effect, false );
		gauge.fillAmount = 0f;
	}


	private void pause()
	{
		effect.animation.Stop();
		StopAllCoroutines();
	}


	private IEnumerator play()
	{
		while( true )
		{
			effect.animation.Play( "dice_guage_a001" );
			effect_state.time = 0f;
			float begin = Time.time;
			while( true )
			{
				float ani_time = effect_state.time;
				// Fill follows clip time: with a half_length of 0.5s, a time of 0.25s gives 0.5.
				float amount = ani_time / half_length;
				gauge.fillAmount = amount;
				if( amount >= 1f ) break;
				yield return 0;
			}

			begin = Time.time;
			while( true )
			{
				float ani_time = effect_state.time - half_length;
				// In the second half the fill falls from 1 to 0; for example, time 0.75 with a
				// half_length of 0.5 gives 0.5. A value of 1 or more is forced to 0, which ends
				// the loop.
				float amount = 1f - (ani_time / half_length);
				if( amount >= 1f )
					amount = 0f;
				gauge.fillAmount = amount;
				if( amount <= 0f ) break;
				yield return 0;
			}
	
			yield return 0;
		}
	}


	private void show_gauge()
	{
		NGUITools.SetActive( effect, true );
		gauge.fillAmount = 0f;
	}

	public byte get_percentage()
	{
		// The cast truncates, so a fill of 0.999 gives 99.
		return (byte)(gauge.fillAmount * 100f);
	}
}

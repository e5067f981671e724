/*
 * Drives a physics die. roll_dice launches it upward and spins it for up to three seconds. The
 * first contact with the ground object while rolling ends the spin, and after a one-second settle
 * the state becomes FINISH and the end listener fires. Every frame, Update reads which face points
 * up from the transform's axes, so DiceNumber follows the current top face.
 */
using UnityEngine;
using System;
using System.Collections;
using Random = UnityEngine.Random;

public class CDice : MonoBehaviour
{
	private Int16 dice_number;
	private DICE_STATE state;

	public float throwing_speed = 30.0f;
	public float rigid_mass = 2.0f;
	
	Vector3 direction;
	float rot_speed;
	/// <summary>
	/// Must be set through set_end_listener before a roll lands, because delay_before_finish
	/// invokes it directly.
	/// </summary>
	private Func end_callback;
	public delegate void Func();
	
	/// <summary>
	/// Face value for each of the six axis tests in determine_face_smallest_algo, in the order up+,
	/// up-, right+, right-, forward+, forward-.
	/// </summary>
	Int16[] face_numbers = new Int16[] { 5, 2, 4, 3, 1, 6 };

	float[] deltas = new float[6];

	readonly float EPSILON = 0.1f;

	public Int16 DiceNumber
	{
		get{ return dice_number; }
	}

	public DICE_STATE State
	{
		get{ return state; }
	}

	void Start ()
	{
		dice_number = 0;
		direction = Vector3.zero;
		state = DICE_STATE.READY;
	} 
	
	public void roll_dice()
	{
		// Stopping coroutines first means a new roll cancels any spin or finish delay still
		// running.
		StopAllCoroutines ();
		StartCoroutine (roll ());
	}

	IEnumerator roll()
	{
		state = DICE_STATE.ROLLING;
		throwing_speed = Random.Range(33.0f, 40.0f);

		// The random speed times 70 gives the upward force; for example, a speed of 35 pushes with
		// 2450 along world up.
		rigidbody.AddForce (Vector3.up * throwing_speed * 70.0f);

		yield return new WaitForSeconds (0.05f);
		direction.x = 1.0f;
		direction.y = 1.0f;
		direction.z = Random.Range(0.0f, 1.0f);
		rot_speed = Random.Range(700.0f, 1500.0f);

		float begin = Time.time;
		while(Time.time - begin <= 3.0f)
		{
			transform.Rotate(direction, rot_speed * Time.deltaTime);

			yield return 0;
		}
	}

	void Update ()
	{
		dice_number = determine_face_smallest_algo ();
	}
	
	/// <summary>
	/// Stopping all coroutines on ground contact ends the spin loop in roll before the finish delay
	/// starts.
	/// </summary>
	void OnCollisionEnter (Collision col)
	{
		if (state != DICE_STATE.ROLLING)
		{
			return;
		}

		if(col.gameObject.name == "CubeGround")
		{
			rot_speed = 0.0f;

			StopAllCoroutines ();
			StartCoroutine (delay_before_finish());
		}
	}

	private IEnumerator delay_before_finish()
	{
		yield return new WaitForSeconds(1.0f);
		state = DICE_STATE.FINISH;
		end_callback ();
	}

	/// <summary>
	/// Picks the local axis whose world y is closest to +1 or -1. For example, if transform.up.y is
	/// 0.98, the up+ delta of 0.02 is the smallest and the face is 5.
	/// </summary>
	private Int16 determine_face_smallest_algo()
	{
		deltas [0] = get_delta (this.transform.up.y, 1.0f);
		deltas [1] = get_delta (this.transform.up.y, -1.0f);
		deltas [2] = get_delta (this.transform.right.y, 1.0f);
		deltas [3] = get_delta (this.transform.right.y, -1.0f);
		deltas [4] = get_delta (this.transform.forward.y, 1.0f);
		deltas [5] = get_delta (this.transform.forward.y, -1.0f);

		float smallest = float.MaxValue;
		int index = 0;
		for (int i=0; i<deltas.Length; ++i) {
			if ( smallest > deltas[i]) {
				index = i;
				smallest = deltas[i];
			}
		}

		return face_numbers[index];
	}

	/// <summary>
	/// Same mapping, but a match must fall within EPSILON, and 0 is returned when no axis is that
	/// close to vertical.
	/// </summary>
	private int determine_face()
	{
		int result = 0;
		
		if (is_almost_same (this.transform.up.y, 1.0f))
		{
			result = 5;
			return result;
		}
		
		if (is_almost_same (this.transform.up.y, -1.0f))
		{
			result = 2;
			return result;
		}
		
		if (is_almost_same (this.transform.right.y, 1.0f))
		{
			result = 4;
			return result;
		}

		if (is_almost_same (this.transform.right.y, -1.0f))
		{
			result = 3;
			return result;
		}

		if (is_almost_same (this.transform.forward.y, 1.0f))
		{
			result = 1;
			return result;
		}

		if (is_almost_same (this.transform.forward.y, -1.0f))
		{
			result = 6;
			return result;
		}

		return result;
	}

	private bool is_almost_same (float lhs, float rhs)
	{
		if (Mathf.Abs (lhs - rhs) <= EPSILON)
		{
			return true;
		}

		return false;
	}

	private float get_delta (float lhs, float rhs)
	{
		return Mathf.Abs (lhs - rhs);
	}

	public void set_end_listener(Func callback)
	{
		end_callback = callback;
	}

	/// <summary>
	/// Puts the die back to READY, so collisions are ignored until roll sets ROLLING again.
	/// </summary>
	public void ready()
	{
		state = DICE_STATE.READY;
	}
}

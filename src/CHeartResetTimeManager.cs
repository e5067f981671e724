/*
 * Counts a server-supplied duration down once per second. When it reaches zero or less, it reports
 * that heart charging has finished and asks for a new reset time. Each refresh_estimated_tick call
 * replaces the span and restarts the countdown.
 */
using UnityEngine;
using System.Collections;
using System;
using MarbleGameServer.ReferenceData;

public class CHeartResetTimeManager : CSingletonMonobehaviour<CHeartResetTimeManager> {

	public TimeSpan span { get; private set; }
	private TimeSpan gap_span;

	void Awake() {
		span = new TimeSpan(0);
		gap_span = new TimeSpan(0, 0, 0, 1);
	}
	

	public void refresh_estimated_tick(long tick)
	{
		this.span = new TimeSpan(tick);

		// Stopping the running countdown first keeps two loops from subtracting from the same
		// span.
		StopAllCoroutines();
		StartCoroutine(update_tick());
	}



	IEnumerator update_tick()
	{
		while (true)
		{
			if (this.span.Ticks <= 0)
			{
				CSingletonMonobehaviour<COutsidePacketSender>.Instance.send_finished_heart_charging_time();
				CSingletonMonobehaviour<COutsidePacketSender>.Instance.heart_reset_time_req();
				break;
			}

			// Subtracts one second per pass. For example, a 3-second span reports after three
			// waits.
			this.span = this.span.Subtract(this.gap_span);
			
			yield return new WaitForSeconds(1);
		}
	}
}

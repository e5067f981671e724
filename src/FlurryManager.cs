/*
 * Collects event parameters through add_param; log_event passes the pending set with the event id
 * to log_event_with_param, then clears it for the next event.
 */
using UnityEngine;
using System.Collections.Generic;

public class FlurryManager : CSingleton<FlurryManager>
{
	private Dictionary<string, string> event_params;

	public FlurryManager()
	{
		event_params = new Dictionary<string, string>();
	}

	public void log_event(string eventId)
	{
		log_event_with_param(eventId, event_params);
		event_params.Clear();
	}

	public void log_event_with_param(string eventId, Dictionary<string, string> parameters)
	{
	}

	public void add_param(string key, string value)
	{
		event_params.Add(key, value);
	}
}

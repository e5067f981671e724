/*
 * Holds the billing notification endpoint as one static string.
 */
using UnityEngine;
using System.Security.Cryptography;

public static class BillingInfo
{
	public static string notification_url = "http://203.0.113.8/OneSDKBilling/game/BillingNotify";
}

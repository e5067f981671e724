/*
 * Singleton with registration and purchase-completed hooks whose bodies hold no statements.
 */
using UnityEngine;

public class FiksuManager : CSingleton<FiksuManager> {
	public FiksuManager()
	{

	}

	public void on_registration_completed()
	{
	}

	public void on_purchase_completed(float price)
	{
	}
}

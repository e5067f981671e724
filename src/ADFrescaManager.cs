/*
 * Singleton with only an empty constructor and no other members.
 */
using UnityEngine;

public class ADFrescaManager : CSingleton<ADFrescaManager> {
	public ADFrescaManager()
	{

	}
}

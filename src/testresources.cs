using UnityEngine;
using System.Collections;

public class TestResources : MonoBehaviour {
	public Object[] theprefab;
	
	string text = "start";
	string text2 = "finish";

	System.DateTime date; 

	void Start () {
	}
	
	void Update () {
	}

	void OnGUI()
	{
		if (GUI.Button(new Rect(0, 0, 400, 100), text))
		{
			StartCoroutine(resload());
		}

		if (GUI.Button(new Rect(0, 100, 400, 100), text2))
		{
			StartCoroutine(loading());
		}
	}

	IEnumerator resload()
	{
		theprefab = new Object[500];
		for (int i = 0; i < 500; ++i)
		{
			theprefab[i] = Resources.Load("prefabs/characters/char_hero_001");
			text = (i + 1) + " / 500";
			yield return 0;
		}
	}

	IEnumerator loading()
	{
		date = System.DateTime.Now;
		text += ", " + System.DateTime.Now;
		yield return 0;

		for (int i = 0; i < 500; ++i)
		{
			Instantiate(theprefab[i]);
			text2 = (i + 1) + " / 500";
			yield return 0;
		}
		System.DateTime finish = System.DateTime.Now;
		text2 = text2 + ", " + finish + ", " + (finish - date);
	}
}

/*
 * On-screen timing harness. The first button loads the same character prefab 500 times into
 * theprefab, one per frame. The second button instantiates those 500 entries, one per frame, then
 * appends the start time, finish time and elapsed span to its label. Loading must finish first,
 * since instantiation indexes the filled array.
 */
using UnityEngine;
using System.Collections;

public class TestResources : MonoBehaviour {
	public Object[] theprefab;
	
	string load_button_text = "start";
	string instantiate_button_text = "finish";

	System.DateTime date; 

	void Start () {
	}
	
	void Update () {
	}

	void OnGUI()
	{
		if (GUI.Button(new Rect(0, 0, 400, 100), load_button_text))
		{
			StartCoroutine(resload());
		}

		if (GUI.Button(new Rect(0, 100, 400, 100), instantiate_button_text))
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
			load_button_text = (i + 1) + " / 500";
			yield return 0;
		}
	}

	IEnumerator loading()
	{
		date = System.DateTime.Now;
		load_button_text += ", " + System.DateTime.Now;
		yield return 0;

		for (int i = 0; i < 500; ++i)
		{
			Instantiate(theprefab[i]);
			instantiate_button_text = (i + 1) + " / 500";
			yield return 0;
		}
		System.DateTime finish = System.DateTime.Now;
		instantiate_button_text = instantiate_button_text + ", " + finish + ", " + (finish - date);
	}
}

/*
 * Plays the intro movie full screen with its controls hidden, then loads the "main" scene after a
 * 0.1-second coroutine delay.
 */
using UnityEngine;
using System.Collections;

public class CIntroUI : MonoBehaviour
{

	void Start()
	{
        Handheld.PlayFullScreenMovie("BAND_GalaxyS3_typeA(1280x720).mp4", Color.black, FullScreenMovieControlMode.Hidden);

        StartCoroutine(load_game());
	}

    IEnumerator load_game()
    {
        yield return new WaitForSeconds(0.1f);

        Application.LoadLevel("main");
    }
}

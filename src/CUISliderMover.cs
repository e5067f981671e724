using System.Collections;
using UnityEngine;

// Sets a gauge, or after a level-up runs it to its new value.
public class CUISliderMover : MonoBehaviour
{
    static readonly float MOVING_TIME = 0.5f;
    UISlider slider;

    void Awake()
    {
        slider = GetComponent<UISlider>();
    }

    public void refresh(float percent)
    {
        StopAllCoroutines();
        slider.sliderValue = percent;
    }

    // after a level-up: fills up to the end, then starts again from empty up to percent
    public void refresh_twice(float percent)
    {
        StopAllCoroutines();
        StartCoroutine(move_twice(percent));
    }

    IEnumerator move_twice(float percent)
    {
        yield return StartCoroutine(move(slider.sliderValue, 1.0f));
        yield return StartCoroutine(move(0.0f, percent));
    }

    IEnumerator move(float from, float to)
    {
        for (float elapsed = 0.0f; elapsed < MOVING_TIME; elapsed += Time.deltaTime)
        {
            slider.sliderValue = Mathf.Lerp(from, to, elapsed / MOVING_TIME);
            yield return null;
        }
        slider.sliderValue = to;
    }
}

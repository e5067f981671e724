using UnityEngine;

// Puts the object back where its tweens and animation found it each time it is hidden, so the effect replays from the start.
public class CTweenObjectReset : MonoBehaviour
{
    Vector3 position;
    Vector3 scale;

    void Awake()
    {
        position = transform.localPosition;
        scale = transform.localScale;
    }

    void OnDisable()
    {
        transform.localPosition = position;
        transform.localScale = scale;
        foreach (UITweener tween in GetComponents<UITweener>())
        {
            tween.Reset();
        }
    }
}

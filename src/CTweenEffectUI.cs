/*
 * Activates an effect object and restarts each active UI tweener on it and its children from the
 * beginning.
 */
using UnityEngine;

public class CTweenEffectUI : MonoBehaviour
{
    public void play()
    {
        gameObject.SetActive(true);
        UITweener[] tweens = transform.GetComponentsInChildren<UITweener>();
        foreach (var tween in tweens)
        {
            tween.Reset();
            tween.Play(true);
        }
    }    
}

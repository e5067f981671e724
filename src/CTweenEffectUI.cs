using UnityEngine;

public class CTweenEffectUI : MonoBehaviour
{
    public void play()
    {
        gameObject.SetActive(true);
        UITweener[] tweens = transform.GetComponentsInChildren<UITweener>();
        foreach (var obj in tweens)
        {
            obj.Reset();
            obj.Play(true);
        }
    }    
}

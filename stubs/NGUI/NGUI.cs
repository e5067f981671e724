// Stand-in for NGUI 2 (the UI widgets the scripts use) and iTween: the fields and calls the scripts
// make, with no drawing. The host's `show` reads label texts, sprite names, input texts and slider
// values; tweens apply their end value at once, then call back; UIButtonMessage sends its message.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

    public Pivot pivot = Pivot.Center;
    public Color color = Color.white;
    public float alpha { get { return color.a; } set { color.a = value; } }
    public virtual void MakePixelPerfect() { }
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UIAtlas : MonoBehaviour { }

public class UISprite : UIWidget
{
    public string spriteName = "";
    public UIAtlas atlas;
}

// Plays frames named namePrefix + number; nothing is drawn.
public class UISpriteAnimation : MonoBehaviour
{
    public string namePrefix = "";
    public int framesPerSecond = 30;
}

public class UISlicedSprite : UISprite { }

public class UIFilledSprite : UISprite
{
    public float fillAmount = 1.0f;
}

public class UITexture : UIWidget
{
    public Material material;
    public Texture mainTexture;
}

public class UIInput : MonoBehaviour
{
    public string text = "";
}

public class UISlider : MonoBehaviour
{
    public float sliderValue = 1.0f;
}

// The touch: what the finger is on (the host's tap and hold set it).
public class UICamera : MonoBehaviour
{
    public static RaycastHit lastHit;
}

// Sends its message to the target (itself when none is set) when the object is clicked.
public class UIButtonMessage : MonoBehaviour
{
    public GameObject target;
    public string functionName;

    // a button carries its collider from the start, as a prefab's button does
    internal override void added()
    {
        if (GetComponent<Collider>() == null) gameObject.AddComponent<BoxCollider>();
    }

    void OnClick()
    {
        if (string.IsNullOrEmpty(functionName)) return;
        GameObject receiver = target == null ? gameObject : target;
        receiver.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
    }
}

public class UIGrid : MonoBehaviour
{
    public float cellWidth = 200.0f;

    // Lays the active children out in a row.
    public void Reposition()
    {
        int i = 0;
        foreach (Transform child in transform) if (child.gameObject.activeSelf) child.localPosition = new Vector3(cellWidth * i++, 0, 0);
    }
}

public class UIPanel : MonoBehaviour
{
    // How far the bounds lie outside the panel's clip area: nothing is clipped here.
    public Vector3 CalculateConstrainOffset(Vector2 min, Vector2 max) { return Vector3.zero; }
}

public class UIDraggablePanel : MonoBehaviour
{
    public delegate void OnDraggingFinished(Vector3 constraint);

    // Called when a drag ends, with how far the content was pulled past its bounds.
    public OnDraggingFinished on_dragging_finished_callback;

    public void ResetPosition() { transform.localPosition = Vector3.zero; }
    public void UpdateScrollbars(bool recalculateBounds) { }
    public void SetDragAmount(float x, float y, bool updateScrollbars) { }
}

// Springs a panel to a position: it is there at once.
public class SpringPanel : MonoBehaviour
{
    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        go.transform.localPosition = pos;
        return go.GetComponent<SpringPanel>() ?? go.AddComponent<SpringPanel>();
    }
}

public static class NGUIMath
{
    public static Bounds CalculateRelativeWidgetBounds(Transform root, Transform child)
    {
        // The bounds have zero size and sit at the child's offset, while NGUI encloses the widgets
        // under the child.
        return new Bounds(child.position - root.position, Vector3.zero);
    }
}

// A tween reaches its end value as soon as it plays.
public abstract class UITweener : MonoBehaviour
{
    public float delay;
    protected abstract void apply_end();
    public void Reset() { }
    /// <summary>
    /// Play(false) does nothing here, while NGUI plays the tween back toward its start; Reset also
    /// leaves the object unchanged.
    /// </summary>
    public void Play(bool forward) { if (forward) apply_end(); }
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;
    protected override void apply_end() { transform.localPosition = to; }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one, to = Vector3.one;
    protected override void apply_end() { transform.localScale = to; }
}

// iTween: ValueTo sends the end value to its onupdate method at once, then calls oncomplete.
public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeInExpo, easeOutExpo }

    public static void ValueTo(GameObject target, Hashtable args)
    {
        if (args.ContainsKey("onupdate")) target.SendMessage((string)args["onupdate"], args["to"], SendMessageOptions.DontRequireReceiver);
        if (args.ContainsKey("oncomplete")) target.SendMessage((string)args["oncomplete"], args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Stop does nothing here, while iTween stops the tweens running on the object.
    /// </summary>
    public static void Stop(GameObject target) { }
}

public static class NGUITools
{
    public static void SetActive(GameObject go, bool state)
    {
        if (go != null) go.SetActive(state);
    }

    public static T FindInParents<T>(GameObject go) where T : Component
    {
        for (Transform t = go == null ? null : go.transform; t != null; t = t.parent)
        {
            T found = t.gameObject.GetComponent<T>();
            if (found != null) return found;
        }
        return null;
    }
}

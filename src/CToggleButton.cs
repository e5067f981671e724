using UnityEngine;

// An on/off button of the options.
public class CToggleButton : MonoBehaviour
{
    public enum STATE { ON = 0, OFF = 1 }
}

using UnityEngine;

// Marks a player object whose effects (CEffect) follow it; the player adds it on Awake.
public class CPlayerEffectManager : MonoBehaviour
{
}

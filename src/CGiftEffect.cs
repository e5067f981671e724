/*
 * Empty MonoBehaviour; it adds no data or behaviour to its object.
 */
using UnityEngine;

public class CGiftEffect : MonoBehaviour
{
}

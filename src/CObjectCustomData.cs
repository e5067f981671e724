/*
 * Component that stores a short index on a GameObject.
 */
using UnityEngine;


public class CObjectCustomData : MonoBehaviour
{
    public short index { get; set; }
}

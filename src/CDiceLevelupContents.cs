/*
 * Component with empty Start and Update hooks, so it adds no behaviour.
 */
using UnityEngine;

public class CDiceLevelupContents : MonoBehaviour
{

    void Start()
    {
    
    }
	
    void Update()
    {
    
    }
}

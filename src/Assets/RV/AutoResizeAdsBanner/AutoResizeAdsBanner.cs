/*
 * Component with empty Start and Update methods, so it does nothing.
 */
using UnityEngine;

public class AutoResizeAdsBanner : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }
}

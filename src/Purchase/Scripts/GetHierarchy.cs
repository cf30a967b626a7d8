/*
 * Inspector-assigned scene objects; offline windows are shown on mainPanel.
 */
using UnityEngine;

namespace purchase
{
    public class GetHierarchy : MonoBehaviour
    {
        public GameObject mainCamera;
        public GameObject mainPanel;
    }
}

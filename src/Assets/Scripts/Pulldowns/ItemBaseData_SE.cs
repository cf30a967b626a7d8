/*
 * Holds the references and values for one cloned tile, which the scroll scripts fill with images,
 * stock label, slot index, type number and count.
 */
using EventTriggerSupporter;
using UnityEngine;
using UnityEngine.UI;

namespace buildStore
{
    public class ItemBaseData_SE : MonoBehaviour
    {
        public Image iconImage;
        public Image triggerImage;

        public RawImage iconRawImage;
        public RawImage triggerRawImage;

        public Text activeStockText;

        public int itemIndex;
        public int typeIndex;

        public int activeStockNumber;

        public GameObject triggerObject;

        public DragEvent dragEvent;
    }
}

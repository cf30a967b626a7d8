/*
 * Stretches its own RectTransform once at start so its width matches the parent panel's width
 * while keeping its aspect ratio. It then shifts up to nine sibling objects by the height it
 * gained and pins one panel's top edge just below it. Both helpers read this object's size only
 * after it has been scaled.
 */
using UnityEngine;

namespace ads.autoRun
{
    public class BannerBackImageResizeScript : MonoBehaviour
    {
        public GameObject parentPanel;
        public GameObject object01;
        public GameObject object02;
        public GameObject object03;
        public GameObject object04;
        public GameObject object05;
        public GameObject object06;
        public GameObject object07;
        public GameObject object08;
        public GameObject object09;
        public GameObject adjustSiblingPanelTop01;

        /// <summary>
        /// Empty object slots are skipped, so unused fields can stay unassigned in the Inspector;
        /// any assigned object must carry a RectTransform.
        /// </summary>
        private void renewPosition(GameObject targetObject, int plusY) {
            if (targetObject != null) {
                RectTransform targetRect = targetObject.GetComponent<RectTransform>();
                targetRect.localPosition = new Vector3(targetRect.localPosition.x, targetRect.localPosition.y + plusY, targetRect.localPosition.z);
            }
        }
        private void adjustPanelTop(GameObject targetObject, int plusSpacePx) {
            if (targetObject != null) {
                RectTransform targetRect = targetObject.GetComponent<RectTransform>();
                targetRect.offsetMax = new Vector2(targetRect.offsetMax.x, -gameObject.GetComponent<RectTransform>().sizeDelta.y - plusSpacePx);
            }
        }

        void Start() {
            RectTransform ownRect = gameObject.GetComponent<RectTransform>();
            // Ratio of parent width to own width; e.g. parent 1080 and own 640 give 1.6875. Both
            // axes get the same factor, so the proportions stay the same.
            float scale = parentPanel.GetComponent<RectTransform>().sizeDelta.x / ownRect.sizeDelta.x;
            ownRect.sizeDelta = new Vector2(ownRect.sizeDelta.x * scale, ownRect.sizeDelta.y * scale);
            Debug.Log(scale);
            // Scaled height measured against 50 units; e.g. height 100 scaled to 168.75 gives 50 -
            // 168.75 = -118.75, which the int cast truncates toward zero to -118, so each object
            // moves down 118.
            int plusY = (int)(50f - ownRect.sizeDelta.y);
            renewPosition(object01, plusY);
            renewPosition(object02, plusY);
            renewPosition(object03, plusY);
            renewPosition(object04, plusY);
            renewPosition(object05, plusY);
            renewPosition(object06, plusY);
            renewPosition(object07, plusY);
            renewPosition(object08, plusY);
            renewPosition(object09, plusY);
            // Must run after the resize because adjustPanelTop reads this object's new height;
            // with 168.75 the sibling's top offset becomes -178.75, a 10-unit gap.
            adjustPanelTop(adjustSiblingPanelTop01, 10);
        }
    }
}

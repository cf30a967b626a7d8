/*
 * Holds inspector-assigned sound effect assets that scripts pass to Audio2dPlayerKit.playSE.
 */
using UnityEngine;

namespace goingOut {
    public class AudioList : MonoBehaviour {
        public AudioMaterial pikonSE01 = default;
        public AudioMaterial ngSE01 = default;
        public AudioMaterial diamondSE01 = default;
        public AudioMaterial getItemSE01 = default;
    }
}

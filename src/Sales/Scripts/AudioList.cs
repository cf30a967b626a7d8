/*
 * Inspector-assigned audio for the sales scene, held as AudioMaterial fields for other components
 * to play. It shares pikonSE01, ngSE01, getGoldCoinSE01 and getItemSE01 with the purchase
 * AudioList and adds many sales-specific sounds.
 */
using UnityEngine;

namespace sales {
    public class AudioList : MonoBehaviour {
        public AudioMaterial pikonSE01;
        public AudioMaterial ngSE01;
        public AudioMaterial getGoldCoinSE01;
        public AudioMaterial getItemSE01;
        public AudioMaterial touchSE01;
        public AudioMaterial selectSE01;
        public AudioMaterial selectSE02;

        public AudioMaterial attachSE01;

        public AudioMaterial cameVisitorSE01;
        public AudioMaterial putAwaySE01;
        public AudioMaterial putAwaySE02;

        public AudioMaterial visitorThinkSE01;
        public AudioMaterial visitorThinkSE02;
        public AudioMaterial sitVisitorSE01;
        public AudioMaterial visitorEatSE01;
        public AudioMaterial cookingSE01;
        public AudioMaterial timeUpSE01;
        public AudioMaterial successSE01;
        public AudioMaterial failureSE01;

        public AudioMaterial stampSE01;
        public AudioMaterial bingoSE01;

        /// <summary>
        /// Kept with the sound effects, although its name marks it as music for the start of sales.
        /// </summary>
        public AudioMaterial salesBGM_Start;
    }
}

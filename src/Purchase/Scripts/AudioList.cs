/*
 * Inspector-assigned sound effects for the purchase scene; the menu managers play ngSE01 and
 * pikonSE01.
 */
using UnityEngine;

namespace purchase
{
    public class AudioList : MonoBehaviour
    {
        public AudioMaterial pikonSE01;
        public AudioMaterial ngSE01;
        public AudioMaterial getGoldCoinSE01;
        public AudioMaterial diamondSE01;
        public AudioMaterial getItemSE01;
    }
}

/*
 * Holds inspector-assigned AudioMaterial sound effects that other scripts read by field name. It
 * contains no logic.
 */
using UnityEngine;

namespace specialGame {
public class AudioList : MonoBehaviour {

    public AudioMaterial pikonSE01;
    public AudioMaterial getGoldCoinSE01;
    public AudioMaterial diamondSE01;
    public AudioMaterial ngSE01;
    public AudioMaterial collectCardSE01;
    public AudioMaterial putCardSE01;
    public AudioMaterial openCardSE01;
    public AudioMaterial selectSE01;

}

}

/*
 * Holds this scene's sound effect assets, assigned in the inspector.
 */
using UnityEngine;

namespace otherShop {
public class AudioList : MonoBehaviour {

	public AudioMaterial pikonSE01;
	public AudioMaterial ngSE01;
	public AudioMaterial getItemSE01;
	public AudioMaterial cameVisitorSE01;
	public AudioMaterial putAwaySE01;
	public AudioMaterial putAwaySE02;
	}

}

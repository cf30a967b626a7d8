/*
 * Holds sound effect assets assigned in the inspector, which other components reach through
 * GetClass to play.
 */
using UnityEngine;

namespace openUp
{
public class AudioList : MonoBehaviour
{
	public AudioMaterial pikonSE01;
	public AudioMaterial ngSE01;
	
	public AudioMaterial touchSE01;
	public AudioMaterial attachSE01;
	public AudioMaterial putSE01;
	public AudioMaterial popDownSE01;
}
}

/*
 * An empty MonoBehaviour with no fields and no code.
 */
using UnityEngine;
using System.Collections;

namespace sales {
	public class ResultWindowManager : MonoBehaviour {
	}
}

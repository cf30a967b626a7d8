/*
 * Declares an empty sales component with no fields or methods.
 */
using UnityEngine;
using System.Collections;

namespace sales {
	public class BingoManager : MonoBehaviour {
	}
}

/*
 * Holds a target transform; any active one makes State report the trader as shown.
 */
using UnityEngine;

public class MiniMapMark : MonoBehaviour {

	public Transform target;
}

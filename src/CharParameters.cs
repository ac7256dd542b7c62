/*
 * Holds four maximum stats, each 1 by default; Awake makes the latest instance inst.
 */
using UnityEngine;

public class CharParameters : MonoBehaviour {

	public static CharParameters inst;

	public float Max_health = 1f;
	public float Max_speed = 1f;
	public float Max_stamina = 1f;
	public float Max_strangth = 1f;

	private void Awake(){
		inst = this;
	}
}

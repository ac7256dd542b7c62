/*
 * Writes a pill count as text on its own object's Text component.
 */
using UnityEngine;
using UnityEngine.UI;

public class PillsInventoryButton : MonoBehaviour {

	public void ChangePillsNumber(int pillsNumber){
		GetComponent<Text>().text = string.Empty + pillsNumber;
	}
}

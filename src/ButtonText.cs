/*
 * At start, copies the GameObject's name into the Text on its first child.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonText : MonoBehaviour {
	void Start () {
        GivingLevelNumberToText();
	}

    private void GivingLevelNumberToText() {
        Text buttontext = transform.GetChild(0).GetComponent<Text>();
        buttontext.text = name;
    }
}

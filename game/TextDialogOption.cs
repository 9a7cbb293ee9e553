/*
 * Wraps one string, passed to the constructor and publicly writable afterward.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextDialogOption {

	public string text;

	public TextDialogOption(string text) {
		this.text = text;
	}


}

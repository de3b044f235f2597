/*
 * Holds one hint's text, elapsed timer and 60-second display timeout.
 */
using System;
using UnityEngine;

[Serializable]
public class Hint
{
	
	public Hint (string hintString) {
		timeout = 60f;
		this.text = hintString;
	}
	
	
	public string text;
	public float timeout;
	public float timer;
}

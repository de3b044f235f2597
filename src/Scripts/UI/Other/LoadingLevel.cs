/*
 * Shows a small centred loading box whenever the state machine found on the GameState object
 * reports Loading.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang;

[System.Serializable]
public class LoadingLevel : MonoBehaviour
{
    private GameStateMachine GSM;

	public void Awake ()
	{
        GSM = (GameObject.Find("GameState")).GetComponent("GameStateMachine") as GameStateMachine;
	}

    public virtual void OnGUI ()
    {
        if (GSM.getstate() == GameState.Loading) DisplayLoadingScreen();
    }

    public virtual void DisplayLoadingScreen ()
    {
        // Offsets of half the box size (15 and 50) centre the 100 by 30 box.
        float tempGUIHeight = (Screen.height * 0.5f) - 15;
        float tempGUIWidth = (Screen.width * 0.5f) - 50;
        
        GUI.Box (new Rect (tempGUIWidth, tempGUIHeight, 100, 30), "Jacking in...");
    }

    public virtual void Main() {}
}

using UnityEngine;

/*
 * This class is currently just for placing the gui object for the crosshair into the WorldProps.
 */
[System.Serializable]
public class Crosshair : MonoBehaviour
{}

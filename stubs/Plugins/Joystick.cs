// Stand-in for the engine's standard-assets touch joystick: an empty script, which gui_touchpad
// adds by name.
using UnityEngine;

[System.Serializable]
public class Joystick : MonoBehaviour
{
}

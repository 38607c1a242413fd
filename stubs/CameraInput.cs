// Stand-ins for the camera rig's touch-input scripts: touch input is a device, and the level only turns
// these on and off.
using UnityEngine;

public class RotationController : MonoBehaviour { }

public class InputControllerMobile : MonoBehaviour { }

// Stand-in of Easy Touch Controls (not available here): the two touch controls as plain behaviours
// with no members of their own; the example moves the player instead.
using UnityEngine;

public class ETCJoystick : MonoBehaviour
{
}

public class ETCTouchPad : MonoBehaviour
{
}

// Stand-in for EasyTouch's virtual joystick (EasyJoystick, MovingJoystick): a working replacement
// that the host holds through `stick` instead of a finger on the screen.
using System;
using UnityEngine;

public class MovingJoystick
{
    public string joystickName;
    public Vector2 joystickAxis;
}

public class EasyJoystick : MonoBehaviour
{
    public static event Action<MovingJoystick> On_JoystickMove;
    public static event Action<MovingJoystick> On_JoystickMoveEnd;

    public bool enable = true;
    // Where the host holds the stick, each axis from -1 to 1; (0, 0) is released.
    public Vector2 stick;
    bool moving;

    // While enabled: every frame off centre raises On_JoystickMove, the release On_JoystickMoveEnd once.
    void Update()
    {
        if (!enable)
        {
            return;
        }
        MovingJoystick move = new MovingJoystick { joystickName = gameObject.name, joystickAxis = stick };
        if (stick.x != 0 || stick.y != 0)
        {
            moving = true;
            if (On_JoystickMove != null)
            {
                On_JoystickMove(move);
            }
        }
        else if (moving)
        {
            moving = false;
            if (On_JoystickMoveEnd != null)
            {
                On_JoystickMoveEnd(move);
            }
        }
    }
}

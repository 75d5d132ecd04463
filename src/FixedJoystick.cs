/// <summary>
/// Declares no members of its own, so it behaves exactly like the Joystick base class.
/// </summary>
public class FixedJoystick : Joystick
{

}

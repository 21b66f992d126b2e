/*
 * Touch phases passed to IInputable.CheckInput, one for each of its events.
 */
namespace MelraRel.WP7.GameFramework.Input
{
    public enum InputType
    {
        Moved = 0,
        Pressed = 1,
        Released = 2,
    }
}

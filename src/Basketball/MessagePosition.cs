/*
 * Where a message is placed: Absolute at 0, a nine-point grid from 1 to 9, and two further
 * positions.
 */
namespace MelraRel.Basketball
{
    public enum MessagePosition
    {
        Absolute = 0,
        TopLeft = 1,
        TopMiddle = 2,
        TopRight = 3,
        MiddleLeft = 4,
        Center = 5,
        MiddleRight = 6,
        BottomLeft = 7,
        BottomMiddle = 8,
        BottomRight = 9,
        TopMiddleL = 10,
        BottomMiddleH = 11,
    }
}

using Microsoft.Xna.Framework.Input.Touch;

namespace MelraRel.Android.GameFramework.Input
{
    /// <summary>This frame's touches, read once a frame from the touch panel.</summary>
    public class InputState
    {
        private static readonly TouchCollection NoTouches = new TouchCollection(new TouchLocation[0]);

        public TouchCollection TouchState { get; private set; } = NoTouches;

        public void Update()
        {
            TouchState = TouchPanel.GetState();
            // Gestures no screen reads are dropped, so the panel's queue doesn't grow.
            while (TouchPanel.IsGestureAvailable)
                TouchPanel.ReadGesture();
        }

        /// <summary>Takes the touches away, so nothing else handles them this frame.</summary>
        public void Clear() => TouchState = NoTouches;
    }
}

/*
 * Extends IDrawable with touch handling. CheckInput receives a position, an InputType and a touch
 * id, returns a bool and sets cancel, and the interface exposes Moved, Pressed and Released
 * events.
 */
using System;

using MelraRel.Android.GameFramework;
using MelraRel.WP7.GameFramework.Input;

namespace MelraRel.WP7.GameFramework.Interface
{
    public interface IInputable : IDrawable
    {
        event EventHandler<TouchEventArgs> Moved;
        event EventHandler<TouchEventArgs> Pressed;
        event EventHandler<TouchEventArgs> Released;

        bool Selected { get; }
        bool MultiTouchEnabled { get; set; }

        bool CheckInput(Microsoft.Xna.Framework.Vector2 position, InputType type, int touchLocationId, out bool cancel);
    }
}

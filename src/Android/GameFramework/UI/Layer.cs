/*
 * Holds a mixed list of children and dispatches to each by its type. Sprites are always updated
 * and drawn. Other children are reached only through the updatable, drawable and inputable
 * interfaces, and only while Enabled or Visible. Each Draw is its own sprite batch, begun with the
 * design-screen scale.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelraRel.Android.GameFramework.XNA.Graphics;
using MelraRel.WP7.GameFramework.Input;
using IDrawable = MelraRel.WP7.GameFramework.Interface.IDrawable;
using IInputable = MelraRel.WP7.GameFramework.Interface.IInputable;
using IUpdateable = MelraRel.WP7.GameFramework.Interface.IUpdateable;
using Microsoft.Xna.Framework;
using SpriteBase = MelraRel.Android.GameFramework.Sprite.Sprite;

namespace MelraRel.Android.GameFramework.UI
{
    /// <summary>Controls and sprites of a screen, drawn in the order they were added.</summary>
    public class Layer
    {
        private readonly List<object> children = new List<object>();

        public int ZIndex { get; set; }

        /// <summary>Children keep their own positions; a layer has none of its own to add.</summary>
        public bool isNotHandlePositionForChild;

        public void AddChild(object child) => children.Add(child);

        public void RemoveChild(object child)
        {
            // Removing null or an absent child does nothing.
            if (child != null)
                children.Remove(child);
        }

        public void Clear() => children.Clear();

        internal void Update(TimeSpan elapsedTime, TimeSpan totalTime)
        {
            // The snapshot lets a child's update add or remove children without breaking the loop.
            foreach (var child in children.ToArray())
            {
                if (child is SpriteBase sprite) sprite.Update(elapsedTime, totalTime);
                else if (child is IUpdateable updateable && updateable.Enabled) updateable.Update(elapsedTime, totalTime);
            }
        }

        internal void Draw(AESpriteBatch spriteBatch, TimeSpan elapsedTime, TimeSpan totalTime)
        {
            spriteBatch.Begin();
            foreach (var child in children.ToArray())
            {
                if (child is SpriteBase sprite) sprite.Draw(spriteBatch, elapsedTime, totalTime);
                else if (child is IDrawable drawable && drawable.Visible) drawable.Draw(spriteBatch, elapsedTime, totalTime);
            }
            spriteBatch.End();
        }

        /// <summary>Offers a touch to the controls, the last added first; true once one took it.</summary>
        internal bool HandleInput(Vector2 position, InputType type, int touchId)
        {
            // Reversed so that the control added last, which draws on top, gets the touch first.
            foreach (var control in children.OfType<IInputable>().Reverse().ToArray())
            {
                // A control must both report the touch and set cancel to stop the search;
                // otherwise the next control still gets the touch.
                if (control.CheckInput(position, type, touchId, out bool cancel) && cancel)
                    return true;
            }
            return false;
        }
    }
}

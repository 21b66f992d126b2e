/*
 * Contract for updatable objects: an Enabled flag with a change event, a ZIndex, and an Update
 * method.
 */
using System;

namespace MelraRel.WP7.GameFramework.Interface
{
    public interface IUpdateable
    {
        bool Enabled { get; set; }
        int ZIndex { get; set; }

        event EventHandler<EventArgs> EnabledChanged;

        void Update(TimeSpan elapsedTime, TimeSpan totalTime);
    }
}

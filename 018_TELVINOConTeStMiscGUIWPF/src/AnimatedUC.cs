using System;
using System.Windows.Controls;

namespace TELVINO.ConTeSt.MiscGUIWPF
{
    /// <summary>
    /// Abstract user control to be animated
    /// </summary>
    public abstract class AnimatedUC : UserControl
    {
        /// <summary>
        /// Used in animation
        /// </summary>
        public abstract void BeginAnimation(bool runImmediately);
        /// <summary>
        /// Used in animation
        /// </summary>
        public abstract void StopAnimation();

        /// <summary>
        /// Tells whether the animation is stopped
        /// </summary>
        public abstract bool IsAnimationStopped();

        /// <summary>
        /// Read-only here, unlike CurTime, which implementations must also let callers set.
        /// </summary>
        public abstract Double MaxTime { get; }

        /// <summary>
        /// Current time for animation
        /// </summary>
        public abstract Double CurTime { get; set; }
    }
}

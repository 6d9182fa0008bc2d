/*
 * Event data that carries, as a read-only field, the color map whose scale changed.
 */
using System;


namespace TELVINO.ConTeSt.GeoAndResGUIWPF
{
    class ColorScaleChangedEventArgs : EventArgs
    {
        public readonly GARColorMapBase source;

        public ColorScaleChangedEventArgs(GARColorMapBase source)
        {
            this.source = source;
        }
    }
}

/*
 * Event-argument types that each hand subscribers one PBRegion, either the new current view or the
 * new display region, set once at construction.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.PlotBaseGUIWPF
{
    public class PBCurrentViewChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Readonly, so handlers can read the region but cannot reassign which one the event
        /// reports.
        /// </summary>
        public readonly PBRegion newCurrentView;

        public PBCurrentViewChangedEventArgs(PBRegion newCurrentView)
        {
            this.newCurrentView = newCurrentView;
        }
    }

    public class PBDisplayRegionChangedEventArgs : EventArgs
    {
        public readonly PBRegion newDisplayRegion;

        public PBDisplayRegionChangedEventArgs(PBRegion newDisplayRegion)
        {
            this.newDisplayRegion = newDisplayRegion;
        }
    }
}

/*
 * Event data that carries the DateTime value a change produced.
 */
using System;

namespace TELVINO.ConTeSt.MiscGUIWPF
{
    public class DateTimeChangedEventArgs : EventArgs
    {
        public DateTime ChangedTime { get; set; }

        public DateTimeChangedEventArgs(DateTime t)
        {
            ChangedTime = t;
        }
    }
}

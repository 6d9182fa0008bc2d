/*
 * Hands out eight fixed graph colours, either by index or from a per-instance counter that wraps
 * around.
 */
using System;
using System.Windows.Media;
using System.Windows;

namespace TELVINO.ConTeSt.MtrlCalcGUIWPF
{
    public class MyColors
    {
        // Standard colors used for several graphs
        private static Color[] mycolors = new Color[8] { Colors.Red, Colors.Blue, Colors.Green, 
            Colors.Magenta, Colors.Cyan, Colors.DarkBlue, Colors.DarkGreen, Colors.DarkOrange };

        public static int Count { get { return mycolors.Length; } }

        public static Color GetColor(int i)
        {
            // Wraps the index by modulo: i = 10 gives index 2, which is Green. i must not be
            // negative.
            return mycolors[i % Count];
        }

        private int Index;   // Current color number.

        public MyColors()
        {
            // Starting at -1 makes the first GetNext call return Red.
            Index = -1;
        }

        public Color GetNext()
        {
            Index++;
            Index %= Count;
            return mycolors[Index];
        }
    }
}

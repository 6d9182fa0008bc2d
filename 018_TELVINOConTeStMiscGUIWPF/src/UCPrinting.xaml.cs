/*
 * Defines ForceTimeTypeEnum with three explicitly numbered values, 0 to 2.
 */
using System.Windows;
using System.Windows.Controls;


namespace TELVINO.ConTeSt.MiscGUIWPF
{
    public enum ForceTimeTypeEnum
    {
        NoForce =0,
        ForceRelative =1,
        ForceReal =2,
    }
}

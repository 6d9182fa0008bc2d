using System.Windows;

namespace TELVINO.ConTeSt.MiscGUIWPF;

/// <summary>
/// Raised by ReorderListBox after a dragged item has moved from SourceIndex to DestIndex (-1: it
/// was appended at the end).
/// </summary>
public class ReorderItemsEventArgs : RoutedEventArgs
{
    public int SourceIndex { get; }

    public int DestIndex { get; }

    public ReorderItemsEventArgs(object source, RoutedEvent routedEvent, int sourceIndex, int destIndex)
        : base(routedEvent, source)
    {
        SourceIndex = sourceIndex;
        DestIndex = destIndex;
    }
}

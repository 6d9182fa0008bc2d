using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace TELVINO.ConTeSt.MiscGUIWPF;

/// <summary>
/// A single-line text box that raises TELVINOValidate when Enter is pressed and when keyboard focus
/// is about to leave.
/// </summary>
public class TELVINOTextBox : TextBox
{
    /// <summary>
    /// Event that is triggered when the text box has ended editing.
    /// </summary>
    public static readonly RoutedEvent TELVINOValidateEvent = EventManager.RegisterRoutedEvent("TELVINOValidate", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(TELVINOTextBox));

    /// <summary>
    /// Register the event trigger handlers.
    /// </summary>
    public event RoutedEventHandler TELVINOValidate
    {
        add { AddHandler(TELVINOValidateEvent, value); }
        remove { RemoveHandler(TELVINOValidateEvent, value); }
    }

    /// <summary>
    /// Create a new text box.
    /// </summary>
    public TELVINOTextBox() : base() { }

    /// <summary>
    /// Attach event handlers.
    /// </summary>
    protected override void OnInitialized(EventArgs e)
    {
        base.OnInitialized(e);
        GotKeyboardFocus += MyTextBox_GotKeyboardFocus;
        // The preview event fires before focus moves, so a validate handler can still stop the
        // move.
        PreviewLostKeyboardFocus += MyTextBox_PreviewLostKeyboardFocus;
        KeyDown += MyTextBox_KeyDown;
        // Return never inserts a line here; it is used as the validate key.
        AcceptsReturn = false;
        TextWrapping = TextWrapping.NoWrap;
        VerticalScrollBarVisibility = ScrollBarVisibility.Disabled;
    }

    /// <summary>
    /// When enter is pressed, trigger the event.
    /// </summary>
    private void MyTextBox_KeyDown(object sender, KeyEventArgs e)
    {
        if (e.Key == Key.Return)
        {
            RoutedEventArgs eventArgs = new RoutedEventArgs(TELVINOValidateEvent, this);
            RaiseEvent(eventArgs);
            // Marking Enter handled stops the key from bubbling further up the tree.
            e.Handled = true;
        }
    }

    /// <summary>
    /// When the keyboard focus goes away, trigger the event.
    /// </summary>
    private void MyTextBox_PreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
    {
        RoutedEventArgs eventArgs = new RoutedEventArgs(TELVINOValidateEvent, this);
        RaiseEvent(eventArgs);
        // If a handler marks the validate event handled, the focus change is cancelled and focus
        // stays in the box.
        e.Handled = eventArgs.Handled;
    }

    /// <summary>
    /// Select all when focused.
    /// </summary>
    private void MyTextBox_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
    {
        // All text is selected on focus, so typing replaces the old value.
        SelectAll();
    }

    private void check(object sender, RoutedEventArgs e)
    {
        if (sender is not TextBox t)
            return;

        if (t.Text.Trim().Length == 0)
        {
            t.Background = Brushes.Red;
            e.Handled = true;
        }
        else
        {
            t.Background = Brushes.White;
        }
    }
}

using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace TELVINO.ConTeSt.MiscGUIWPF;

public class ReorderListBox : ListBox
{
    /// <summary>
    /// Register the dependency object.
    /// </summary>
    public static readonly RoutedEvent ReorderItemsEvent = EventManager.RegisterRoutedEvent("ReorderItems", RoutingStrategy.Bubble, typeof(ReorderItemsEventHandler), typeof(ReorderListBox));

    /// <summary>
    /// Register this as a reorder event.
    /// </summary>
    public event ReorderItemsEventHandler ReorderItems
    {
        add { this.AddHandler(ReorderItemsEvent, value); }
        remove { this.RemoveHandler(ReorderItemsEvent, value); }
    }

    /// <summary>
    /// The constructor, does nothing in particular.
    /// </summary>
    public ReorderListBox()
    {
    }

    /// <summary>
    /// Register the event handlers.
    /// </summary>
    protected override void OnInitialized(EventArgs e)
    {
        base.OnInitialized(e);

        // Drops must be allowed for items to be moved by dragging within the list.
        AllowDrop = true;
        this.MouseMove += MyListBox_PreviewMouseMove;
        this.PreviewDragOver += MyListBox_PreviewDragOver;
        this.PreviewDrop += MyListBox_PreviewDrop;
        this.GiveFeedback += MyListBox_GiveFeedback;
    }

    /// <summary>
    /// Feed back messages when dragging.
    /// </summary>
    private void MyListBox_GiveFeedback(object sender, GiveFeedbackEventArgs e)
    {
    }

    /// <summary>
    /// Drop an item in this list box.
    /// </summary>
    private void MyListBox_PreviewDrop(object sender, DragEventArgs e)
    {
        // make sure this is the list box, since drops are transferred
        if (sender != this) return;

        // get the dragged item
        object? dd = e.Data.GetData(e.Data.GetFormats()[0]);
        // The payload is read in its first offered format. It must be the item object itself,
        // because it is looked up with Items.IndexOf.
        if (dd == null) return;
        // find the source index of the dragged item
        int src_index = Items.IndexOf(dd);
        // if not found...
        if (src_index < 0) return;

        // find the target item
        int dest_index;
        // get the item position
        if (FindParent<ListBoxItem>((InputHitTest(e.GetPosition(this)) as DependencyObject)!) is ListBoxItem lbi)
            dest_index = ItemContainerGenerator.IndexFromContainer(lbi);
        else
            dest_index = -1;

        // if the same
        if (dest_index == src_index) return;

        // remove the object
        Items.RemoveAt(src_index);
        // and insert at the appropriate position
        if (dest_index < 0)
            Items.Add(dd);
        else
            Items.Insert(dest_index, dd);
        // and raise the reorder event
        RaiseEvent(new ReorderItemsEventArgs(this, ReorderItemsEvent, src_index, dest_index));
    }

    /// <summary>
    /// Use this a lot from https://blog.scottlogic.com/2016/08/30/drag-and-drop-with-custom-data-using-wpf.html. This will
    /// traverse the tree upwards to find a parent of a specific type.
    /// </summary>
    public static T? FindParent<T>(DependencyObject from) where T : class
    {
        T? tReturn = default(T); // default returns a null reference.

        // Walks up the visual tree recursively; it returns null once the root is passed without a
        // match.
        DependencyObject? p = VisualTreeHelper.GetParent(from);

        if (p is T)
            tReturn = p as T;
        else if (p != null)
            tReturn = FindParent<T>(p);

        return tReturn;
    }

    public static childItem? FindVisualChild<childItem>(DependencyObject obj) where childItem : DependencyObject
    {
        // This is a depth-first search; the first match in child order wins.
        for (int i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
        {
            DependencyObject child = VisualTreeHelper.GetChild(obj, i);
            if (child != null && child is childItem)
                return (childItem)child;
            else
            {
                childItem? childOfChild = FindVisualChild<childItem>(child!);
                if (childOfChild != null)
                    return childOfChild;
            }
        }
        return null;
    }

    /// <summary>
    /// Selecting if this should scroll or not.
    /// </summary>
    private void MyListBox_PreviewDragOver(object sender, DragEventArgs e)
    {
        // check that this is the listbox that triggered it
        if (sender is not ListBox lb) return;

        // find the scroller
        if (FindVisualChild<ScrollViewer>(lb) is not ScrollViewer sv) return;

        // check if we should scroll
        double tolerance = 10;
        // Within 10 units of the top or bottom edge, each drag-over event scrolls by one step.
        double pos = e.GetPosition(lb).Y;
        double verticalPos = 1;
        if (pos < tolerance)
        {
            // scroll up
            sv.ScrollToVerticalOffset(sv.VerticalOffset - verticalPos);
        }
        else if (pos > lb.ActualHeight - tolerance)
        {
            // scroll down
            sv.ScrollToVerticalOffset(sv.VerticalOffset + verticalPos);
        }
    }

    /// <summary>
    /// Mouse moving is drag hooking.
    /// </summary>
    private void MyListBox_PreviewMouseMove(object sender, MouseEventArgs e)
    {
        // verify that the left button is pressed
        if (sender == this && e.LeftButton == MouseButtonState.Pressed)
        {
            // Get the current mouse position
            if (e.OriginalSource is DependencyObject dobj)
            {
                // No drag starts inside a ComboBox, so its dropdown stays usable within list
                // items.
                if (FindParent<ComboBox>(dobj) == null)
                {
                    if (SelectedItem != null)
                    {
                        // DoDragDrop blocks until the drop ends. The selected item is the payload
                        // that PreviewDrop looks up.
                        DragDrop.DoDragDrop(this, SelectedItem, DragDropEffects.Move);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Update the joined internal structure.
    /// </summary>
    public virtual void CustomReorder()
    {
    }

    /// <summary>
    /// The reordering of items event handler.
    /// </summary>
    public delegate void ReorderItemsEventHandler(object sender, ReorderItemsEventArgs args);
}

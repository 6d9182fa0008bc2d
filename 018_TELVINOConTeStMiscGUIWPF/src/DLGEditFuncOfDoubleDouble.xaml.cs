using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;
using Xlator = TELVINO.ConTeSt.MiscNoSer.Xlator;

namespace TELVINO.ConTeSt.MiscGUIWPF;

public partial class DlgEditFuncOfDoubleDouble
{
    /// <summary>
    /// Create a new dialog box
    /// </summary>
    public DlgEditFuncOfDoubleDouble()
    {
        // The X label set here is replaced by VarX.NameAndUnit in Window_Loaded.
        InitializeComponent();
        tbX.Text = Xlator.XI("dca54318-cd7b-4785-81ce-f17c00482612", "Tidpunkt (h)");
        buAddChange.Content = Xlator.XI("1212102b-97f0-4289-8391-7ae40f11bd56", "Lägg till/Ändra");
        buDel.Content = Xlator.XI("449e6911-6a04-4453-9feb-5f6483991f7c", "Ta bort");
        buClear.Content = Xlator.XI("bf99d68a-48c3-4406-8365-bad2c6f28ec2", "Rensa listan");
        buOK.Content = Xlator.XI("fe2f2c13-f92b-456a-9792-f264f7048c8b", "Ok");
        buCancel.Content = Xlator.XI("6692dc62-f6df-44d1-9a60-f39812e2d05f", "Avbryt");
    }

    /// <summary>
    /// The variable X.
    /// </summary>
    public VarDefD? VarX { get; set; } = null;

    /// <summary>
    /// The variable Y.
    /// </summary>
    public VarDefD? VarY { get; set; } = null;

    /// <summary>
    /// The function to edit.
    /// </summary>
    public ConstFuncOfDouble<double>? Func { get; set; } = null;

    /// <summary>
    /// This is something that holds the data temporarily while this dialog is active.
    /// </summary>
    List<FuncPointOfDouble<double>>? tmpData = null;

    /// <summary>
    /// The width of the x columns.
    /// </summary>
    private double widthX;

    /// <summary>
    /// The width of the y columns.
    /// </summary>
    private double widthY;

    /// <summary>
    /// Update the dialog when the window is loaded.
    /// </summary>
    private void Window_Loaded(object sender, RoutedEventArgs e)
    {
        // get the two columns width
        widthX = lbItems.ActualWidth * 0.9 * 0.4;
        // Widths are taken once, after layout: 90 % of the list width split 40/60. For example,
        // 300 gives 108 and 162. Items built later reuse them.
        widthY = lbItems.ActualWidth * 0.9 * 0.6;

        // setup content
        tbX.Text = VarX!.NameAndUnit;
        tbY.Text = VarY!.NameAndUnit;

        // store the current data
        tmpData = Func!.GetDeepCopyData();

        // Fills the list box from tmpData in order, so list index i shows tmpData[i].
        SetupListMode();
    }

    /// <summary>
    /// Setup the point list.
    /// </summary>
    private void SetupListMode()
    {
        // restore items
        lbItems.Items.Clear();
        foreach (FuncPointOfDouble<double> p in tmpData!)
        {
            lbItems.Items.Add(GetLBItem(p));
        }
    }

    /// <summary>
    /// Sets up a list box item.
    /// </summary>
    private object GetLBItem(FuncPointOfDouble<double> fp)
    {
        var sp = new StackPanel()
        {
            Orientation = Orientation.Horizontal,
        };
        var tb = new TextBlock();

        tb.Width = widthX;
        tb.TextAlignment = TextAlignment.Left;
        tb.Text = VarX!.FormatWithUnit(fp.X);
        sp.Children.Add(tb);

        tb = new TextBlock();
        tb.Width = widthY;
        tb.TextAlignment = TextAlignment.Left;
        tb.Text = VarY!.FormatWithUnit(fp.Y);
        sp.Children.Add(tb);

        return sp;
    }

    /// <summary>
    /// Add or change the current point with the given time.
    /// </summary>
    private void buAddChange_Click(object sender, RoutedEventArgs e)
    {
        double x;
        try
        {
            // Both values are parsed before anything changes. A failure in either shows the
            // message and leaves the list untouched.
            x = VarX!.ParseAndValidate(tbxX.Text.Trim());
        }
        catch (RecoverableException ex)
        {
            MessageBox.Show(ex.Message, Xlator.XI("63df08b0-b350-4404-919e-31e610701d88", "Ogiltig inmatning: ") + VarX!.Name, MessageBoxButton.OK, MessageBoxImage.Hand);
            return;
        }
        double y;
        try
        {
            y = VarY!.ParseAndValidate(tbxY.Text.Trim());
        }
        catch (RecoverableException ex)
        {
            MessageBox.Show(ex.Message, Xlator.XI("dfeb34a6-a5fb-4ea1-a47f-71bc29e176da", "Ogiltig inmatning: ") + VarY!.Name, MessageBoxButton.OK, MessageBoxImage.Hand);
            return;
        }

        // insert or update the point, keeping the list sorted
        var fp = new FuncPointOfDouble<double>(x, y);
        // A linear scan keeps tmpData in ascending X. The point is inserted before the first
        // larger X, replaces Y on an equal X, and is otherwise appended. No two points share an X.
        // Example: with points at 1 and 3, adding 2 goes to index 1.
        for (int i = 0; i < tmpData!.Count; i++)
        {
            if (fp.X < tmpData[i].X)
            {
                tmpData.Insert(i, fp);
                lbItems.Items.Insert(i, GetLBItem(fp));
                return;
            }
            if (fp.X == tmpData[i].X)
            {
                // The stored point keeps its X and takes the new Y. The list item is rebuilt to
                // show it.
                tmpData[i].Y = fp.Y;
                lbItems.Items[i] = GetLBItem(fp);
                return;
            }
        }

        tmpData.Add(fp);
        lbItems.Items.Add(GetLBItem(fp));
    }

    /// <summary>
    /// Delete the selected item.
    /// </summary>
    private void buDel_Click(object sender, RoutedEventArgs e)
    {
        if (lbItems.SelectedIndex < 0)
            return;
        // Data is removed before the list item, while SelectedIndex still names the chosen row.
        // Removing the item changes the selection.
        tmpData!.RemoveAt(lbItems.SelectedIndex);
        lbItems.Items.RemoveAt(lbItems.SelectedIndex);
    }

    /// <summary>
    /// Empty the list.
    /// </summary>
    private void buClear_Click(object sender, RoutedEventArgs e)
    {
        // The list is cleared only after an explicit Yes.
        MessageBoxResult r = MessageBox.Show(Xlator.XI("e0a7551b-90be-4087-b11a-3176a0f2a9ab", "Vill du verkjligen rensa hela listan?"), Xlator.XI("3cddb16d-9c47-4ec5-83d9-810025c5be7f", "Rensa listan"), MessageBoxButton.YesNo, MessageBoxImage.Question);
        if (r != MessageBoxResult.Yes)
            return;

        tmpData!.Clear();
        lbItems.Items.Clear();
    }

    /// <summary>
    /// The selection changed in the list.
    /// </summary>
    private void lbItems_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        if (lbItems.SelectedIndex < 0)
            return;

        // The inputs are loaded from the selected point, so Add/Change with the same X updates it.
        tbxX.Text = VarX!.Format(tmpData![lbItems.SelectedIndex].X);
        tbxY.Text = VarY!.Format(tmpData[lbItems.SelectedIndex].Y);
    }

    /// <summary>
    /// OK Pressed.
    /// </summary>
    private void buOK_Click(object sender, RoutedEventArgs e)
    {
        // An empty function is refused, and the dialog stays open.
        if (tmpData!.Count <= 0)
        {
            MessageBox.Show(Xlator.XI("74cb4588-f313-4b2f-9147-c3f5b9f200dc", "Listan får inte vara tom!"), Xlator.XI("0df26210-2ca4-4995-b983-67c7dbb0847b", "Avsluta dialog"), MessageBoxButton.OK, MessageBoxImage.Hand);
            e.Handled = true;
            return;
        }

        // Func receives the edited copy only here. Cancel discards the changes, because tmpData
        // was a deep copy.
        Func!.Data = tmpData;
        DialogResult = true;
        Close();
    }

    /// <summary>
    /// Cancel pressed.
    /// </summary>
    private void buCancel_Click(object sender, RoutedEventArgs e)
    {
        DialogResult = false;
        Close();
    }
}

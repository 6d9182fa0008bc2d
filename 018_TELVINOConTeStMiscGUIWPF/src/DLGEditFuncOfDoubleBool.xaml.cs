using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;
using Xlator = TELVINO.ConTeSt.MiscNoSer.Xlator;

namespace TELVINO.ConTeSt.MiscGUIWPF;

public partial class DlgEditFuncOfDoubleBool
{
    /// <summary>
    /// Create a new dialog box
    /// </summary>
    public DlgEditFuncOfDoubleBool()
    {
        // These captions are only placeholders; Window_Loaded replaces the label and both radio
        // captions with VarX, NameTrue and NameFalse before the dialog is seen.
        InitializeComponent();
        tbX.Text = Xlator.XI("7d694642-2691-49b9-9369-032843f90a0b", "Tidpunkt (h)");
        rbTrue.Content = Xlator.XI("75cc96e2-6621-4792-a568-d5c6dfca0a5e", "På");
        rbFalse.Content = Xlator.XI("f7d47d28-f34e-4540-bb47-7743dd05ad2d", "Av");
        buAddChange.Content = Xlator.XI("43202edd-081d-4918-b664-ae488c05a0f9", "Lägg till/Ändra");
        buDel.Content = Xlator.XI("6b19eb4e-18b8-43d1-91eb-e41fda48fcf3", "Ta bort");
        buClear.Content = Xlator.XI("7fac9580-ad31-420f-a399-4fb5112f18bb", "Rensa listan");
        buOK.Content = Xlator.XI("d5fc725b-64a2-416c-8568-059a9243529b", "Ok");
        buCancel.Content = Xlator.XI("442c654c-9623-4978-a61c-296b0ddfc597", "Avbryt");
    }

    /// <summary>
    /// The variable X.
    /// </summary>
    public VarDefD? VarX { get; set; } = null;

    /// <summary>
    /// The name of the true state.
    /// </summary>
    public string? NameTrue { get; set; } = null;

    /// <summary>
    /// The name of the false state.
    /// </summary>
    public string? NameFalse { get; set; } = null;

    /// <summary>
    /// The function to edit.
    /// </summary>
    public ConstFuncOfDouble<bool>? Func { get; set; } = null;

    /// <summary>
    /// This is something that holds the data temporarily while this dialog is active.
    /// </summary>
    List<FuncPointOfDouble<bool>>? tmpData = null;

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
        // Column widths are taken once, after layout, from the list box width: 90 % of it is split
        // 40/60. For example, 300 wide gives 108 and 162. All later items reuse these values.
        widthY = lbItems.ActualWidth * 0.9 * 0.6;

        // setup content
        tbX.Text = VarX!.NameAndUnit;
        rbTrue.Content = NameTrue;
        rbFalse.Content = NameFalse;

        // A new point defaults to the true state until a list item is selected.
        rbTrue.IsChecked = true;

        // store the current data
        tmpData = Func!.GetDeepCopyData();
        // restore items
        lbItems.Items.Clear();
        // tmpData and lbItems.Items are kept index-aligned. Every edit below changes both at the
        // same index, and the handlers index tmpData with lbItems.SelectedIndex.
        foreach (FuncPointOfDouble<bool> p in tmpData)
        {
            lbItems.Items.Add(GetLBItem(p));
        }
    }

    /// <summary>
    /// Sets up a list box item.
    /// </summary>
    private object GetLBItem(FuncPointOfDouble<bool> fp)
    {
        var sp = new StackPanel()
        {
            Orientation = Orientation.Horizontal,
        };
        var tb = new TextBlock();

        tb.Width = widthX;
        tb.TextAlignment = TextAlignment.Right;
        tb.Text = VarX!.FormatWithUnit(fp.X);
        sp.Children.Add(tb);

        tb = new TextBlock();
        tb.Width = widthY;
        tb.TextAlignment = TextAlignment.Right;
        tb.Text = fp.Y ? NameTrue : NameFalse;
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
            // Trimmed text is parsed and range-checked by VarX. On RecoverableException the
            // message is shown and the list stays unchanged.
            x = VarX!.ParseAndValidate(tbxX.Text.Trim());
        }
        catch (RecoverableException ex)
        {
            MessageBox.Show(ex.Message, Xlator.XI("f995d351-b0b2-4c90-93dd-8eeb240b9e05", "Ogiltig inmatning: ") + VarX!.Name, MessageBoxButton.OK, MessageBoxImage.Hand);
            return;
        }

        // insert or update the point, keeping the list sorted
        var fp = new FuncPointOfDouble<bool>(x, rbTrue.IsChecked == true);
        // A linear scan keeps tmpData in ascending X. The point is inserted before the first
        // larger X, replaces Y on an equal X, and is otherwise appended. So no two points share an
        // X. Example: with points at 1 and 3, adding 2 inserts at index 1.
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
                // The existing point object keeps its X and only takes the new Y. The list item is
                // rebuilt so the shown text follows.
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
        // The data row is removed first, while SelectedIndex still names the chosen item. Removing
        // the list item changes the selection.
        tmpData!.RemoveAt(lbItems.SelectedIndex);
        lbItems.Items.RemoveAt(lbItems.SelectedIndex);
    }

    /// <summary>
    /// Empty the list.
    /// </summary>
    private void buClear_Click(object sender, RoutedEventArgs e)
    {
        // Clearing needs an explicit Yes; closing the box or No keeps the list.
        MessageBoxResult r = MessageBox.Show(Xlator.XI("ad69ee57-1f47-4b11-a7fa-f7735215760c", "Vill du verkjligen rensa hela listan?"), Xlator.XI("cb33a1f6-c937-436c-89de-b162fe583e35", "Rensa listan"), MessageBoxButton.YesNo, MessageBoxImage.Question);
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

        // The selected point is copied into the inputs, so pressing Add/Change with the same X
        // edits that point.
        tbxX.Text = VarX!.Format(tmpData![lbItems.SelectedIndex].X);
        if (tmpData[lbItems.SelectedIndex].Y)
            rbTrue.IsChecked = true;
        else
            rbFalse.IsChecked = true;
    }

    /// <summary>
    /// OK Pressed.
    /// </summary>
    private void buOK_Click(object sender, RoutedEventArgs e)
    {
        // An empty function is refused, and the dialog stays open for more edits.
        if (tmpData!.Count <= 0)
        {
            MessageBox.Show(Xlator.XI("d530b20b-06f6-43c1-9e3d-e50ea19cf38d", "Listan får inte vara tom!"), Xlator.XI("475bd326-776a-4edd-aa60-2b18077aecdc", "Avsluta dialog"), MessageBoxButton.OK, MessageBoxImage.Hand);
            e.Handled = true;
            return;
        }

        // Func gets the working list only on OK. All editing went to the deep copy, so Cancel
        // leaves Func's data as it was.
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

/*
 * Hosts a curve-diagram view (ucCurveDiag) and adds zoom, print, picture and text export, a
 * line-palette choice, and log and real-time X-axis check boxes around it. Setting Data pushes the
 * diagram into the inner view and can restore a view definition captured earlier by ReuseLastView.
 * The skipchange flag is shared by the palette and check-box handlers so that values the code
 * writes into those controls are not written back to the inner view. Callers can append extra
 * context-menu items with SetGetPosMenuItems. Each such item asks the inner view for a diagram
 * position and passes the result, possibly later, to the matching caller-supplied handler.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using TELVINO.ConTeSt.MtrlCalcGUIWPF.Printing;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.MiscGUIWPF;
using TELVINO.ConTeSt.MtrlCalcBO;
using TELVINO.ConTeSt.Misc;

using TELVINO.ConTeSt.PlotBaseBO;
using TELVINO.ConTeSt.PlotBaseGUIWPF;

namespace TELVINO.ConTeSt.MtrlCalcGUIWPF
  {
  public partial class UCCurveDiagContents : MyUC
    {
    public string LogXChoiceString
      {
      get { return this.chbLogX.Content.ToString(); }
      set { this.chbLogX.Content = value; }
      }

    public bool ShowLogXChoice
      {
      get { return this.chbLogX.Visibility == System.Windows.Visibility.Visible; }
      set { this.chbLogX.Visibility = value == true ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed; }
      }

    public string RealtimeXChoiceString
      {
      get { return this.chbRealtimeX.Content.ToString(); }
      set { this.chbRealtimeX.Content = value; }
      }

    public bool ShowRealtimeXChoice
      {
      get { return this.chbRealtimeX.Visibility == System.Windows.Visibility.Visible; }
      set { this.chbRealtimeX.Visibility = value == true ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed; }
      }

    public bool ShowPaletteChoice
      {
      get { return this.cbPalettes.Visibility == System.Windows.Visibility.Visible; }
      set { this.cbPalettes.Visibility = value == true ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed; }
      }

    /// <summary>
    /// True while code sets the palette combo or the check boxes itself; the change handlers then
    /// return at once instead of feeding the value back into ucCurveDiag.
    /// </summary>
    private bool skipchange;
    /// <summary>
    /// WPF can raise Loaded more than once, for example each time the control is put back into a
    /// visual tree, so this keeps the first-load setup from repeating.
    /// </summary>
    private bool firstexecuted;

    private PBCurveDiag theDiag;
    public PBCurveDiag Data
      {
      get { return this.theDiag; }
      // The saved view is applied after UpdateDiag has given the inner view its data, so it is the
      // last view set. It is then cleared so that it affects only this one assignment.
      set
        {
        this.theDiag = value;
        this.UpdateDiag();
        if (this.SavedViewDef != null)
          {
          this.ucCurveDiag.ViewDef = this.SavedViewDef;
          this.SavedViewDef = null;
          }
        // Real time asked for before the data applies now, so the box shows it.
        this.chbRealtimeX.IsChecked = this.ucCurveDiag.IsXRealTime;
        }
      }

    public UCCurveDiagContents()
      {
      this.InitializeComponent();
      // Insert code required on object creation below this point.
      this.miZoomIn.CommandTarget = this;
      this.miZoomOut.CommandTarget = this;
      this.miViewAll.CommandTarget = this;
      this.miPrint.CommandTarget = this;
      this.buZoomIn.CommandTarget = this;
      this.buZoomOut.CommandTarget = this;
      this.buPrint.CommandTarget = this;
      this.miExport.CommandTarget = this;
      this.miExportToTextFile.CommandTarget = this;
      this.miZoomIn.Header = Xlator.XI("d5fcd5a7-a05b-4af2-b98f-9161cd23f63b", "Förstora");
      this.miZoomOut.Header = Xlator.XI("a102e185-762f-4f3a-b98c-5181f1cb7ca5", "Förminska");
      this.miViewAll.Header = Xlator.XI("323cf83c-288f-480b-b799-8fe5280cd74b", "Visa hela");
      this.miPrint.Header = Xlator.XI("4038501d-f61e-42fe-9d94-12e55e7396b2", "Skriv ut");
      this.buZoomIn.ToolTip = Xlator.XI("18a9a013-99bb-4e66-88e0-f90f8960749d", "Förstora");
      this.buZoomOut.ToolTip = Xlator.XI("97e587fd-39ba-4ff9-8812-f9a6505e13ed", "Förminska");
      this.cbPalettes.ToolTip = Xlator.XI("85bb6cc4-a57f-4a97-9e9a-d039fb425a40", "Välj linjeuppsättning");
      this.buPrint.ToolTip = Xlator.XI("43c41985-38f0-46a0-83b7-ef3be4ee683f", "Skriv ut");
      this.chbRealtimeX.Content = Xlator.XI("cbea8e31-22c9-4958-96af-b27b52bc6ca6", "Realtid");
      // Taken right after InitializeComponent, so it counts only the items declared for the menu;
      // SetGetPosMenuItems removes nothing below this count.
      this.OriginalMenuItemsCount = this.ctxMenu.Items.Count;
      }

    private void UCLoaded(object sender, RoutedEventArgs e)
      {
      // The combo gets its palettes before UpdateDiag selects an index in it; afterwards the check
      // boxes are read from the inner view so they match its state.
      if (!this.firstexecuted)
        {
        // only executed once
        this.cbPalettes.ItemsSource = PBLinePaletteFactory.Instance.Palettes;
        this.firstexecuted = true;
        this.UpdateDiag();
        this.chbLogX.IsChecked = this.ucCurveDiag.IsXLog;
        this.chbRealtimeX.IsChecked = this.ucCurveDiag.IsXRealTime;
        }
      }

    /// <summary>
    /// Stores the current zoom and pan so that the next Data assignment restores it in place of
    /// whatever view the new data would give.
    /// </summary>
    public void ReuseLastView()
      {
      this.SavedViewDef = ucCurveDiag.ViewDef;
      }

    public void UpdateDiag()
      {
      // Guards the SelectedIndex write, which raises cbPalettes_SelectionChanged; without the flag
      // the handler could write the index back to ucCurveDiag.
      this.skipchange = true;
      this.cbPalettes.SelectedIndex = this.ucCurveDiag.LinePaletteIndex;
      ucCurveDiag.Data = theDiag;
      this.skipchange = false;
      }

    private void AnyCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
      {
      // Every command bound here is disabled while there is no diagram, and the Executed handlers
      // below rely on theDiag being set (Print reads theDiag.Name).
      e.CanExecute = (this.theDiag != null);
      }

    private void ZoomIn_Executed(object sender, ExecutedRoutedEventArgs e)
      {
      ucCurveDiag.ZoomIn();
      }

    private void ZoomOut_Executed(object sender, ExecutedRoutedEventArgs e)
      {
      ucCurveDiag.ZoomOut();
      }

    private void ViewAll_Executed(object sender, ExecutedRoutedEventArgs e)
      {
      ucCurveDiag.ZoomToExtents();
      }

    public bool UseLogX
      {
      get { return ucCurveDiag.IsXLog; }
      set
        {
        this.ucCurveDiag.IsXLog = value;
        // The box is read back from the inner view, not from value. Checking it raises
        // chbLogX_Checked, which finds IsXLog already equal and returns.
        this.chbLogX.IsChecked = this.ucCurveDiag.IsXLog;
        }
      }

    public bool UseRealTimeX
      {
      get { return ucCurveDiag.IsXRealTime; }
      set
        {
        this.ucCurveDiag.IsXRealTime = value;
        this.chbRealtimeX.IsChecked = this.ucCurveDiag.IsXRealTime;
        }
      }

    private void Print_Executed(object sender, ExecutedRoutedEventArgs e)
      {
      // Configure printer
      PrintDialog dlg = new PrintDialog();

      // ShowDialog returns a nullable bool; only an explicit true (OK) prints, while cancel or
      // null does nothing.
      bool? bull = dlg.ShowDialog();
      if (bull == true)
        {
        PBDiagViewDef vd = this.ucCurveDiag.ViewDef;
        // The report title is the mix name and the diagram name joined by " - ", and the page
        // setup comes from the ticket chosen in the dialog.
        ReportPaginator rp = new ReportPaginator(dlg.PrintTicket,
          CurProblemDocument.MixName + " - " + this.theDiag.Name);

        rp.AddChapter(this.theDiag.Name, false);
        rp.AddParagraph("", 0, false);
        // The diagram is printed with the view currently shown, so a zoomed-in screen prints
        // zoomed in.
        rp.AddDiagView(this.theDiag, vd);

        // Pages are laid out before the paginator is handed to the printer.
        rp.Paginate();

        dlg.PrintDocument(rp, rp.Title);
        }
      }

    private void cbPalettes_SelectionChanged(object sender, SelectionChangedEventArgs e)
      {
      // Three early exits: the change came from code, there is no diagram to apply it to, or the
      // view already uses that palette.
      if (this.skipchange)
        return;
      if (this.theDiag == null)
        return;
      if (this.cbPalettes.SelectedIndex == this.ucCurveDiag.LinePaletteIndex)
        return;
      this.skipchange = true;
      this.ucCurveDiag.LinePaletteIndex = this.cbPalettes.SelectedIndex;
      this.skipchange = false;
      }

    public override void MyNotify(MyNotification notif, MyUC source)
      {
      base.MyNotify(notif, source);
      }

    /// <summary>
    /// The same pattern serves all four check-box handlers: skip code-made changes, skip when no
    /// data, skip when the view already has the value, else set it on ucCurveDiag under the flag.
    /// </summary>
    private void chbLogX_Checked(object sender, RoutedEventArgs e)
      {
      if (this.skipchange)
        return;
      if (this.theDiag == null)
        return;
      if (this.ucCurveDiag.IsXLog == true)
        return;

      this.skipchange = true;
      this.ucCurveDiag.IsXLog = true;
      this.skipchange = false;
      }

    private void chbLogX_Unchecked(object sender, RoutedEventArgs e)
      {
      if (this.skipchange)
        return;
      if (this.theDiag == null)
        return;
      if (this.ucCurveDiag.IsXLog == false)
        return;

      this.skipchange = true;
      this.ucCurveDiag.IsXLog = false;
      this.skipchange = false;
      }

    private void chbRealtimeX_Checked(object sender, RoutedEventArgs e)
      {
      if (this.skipchange)
        return;
      if (this.theDiag == null)
        return;
      if (this.ucCurveDiag.IsXRealTime == true)
        return;

      this.skipchange = true;
      this.ucCurveDiag.IsXRealTime = true;
      this.skipchange = false;
      }

    private void chbRealtimeX_Unchecked(object sender, RoutedEventArgs e)
      {
      if (this.skipchange)
        return;
      if (this.theDiag == null)
        return;
      if (this.ucCurveDiag.IsXRealTime == false)
        return;

      this.skipchange = true;
      this.ucCurveDiag.IsXRealTime = false;
      this.skipchange = false;
      }

    private void Export_Executed(object sender, ExecutedRoutedEventArgs e)
      {
      // Export draws into a separate, non-interactive diagram control with the same data and view,
      // a black one-pixel border and a white background, not the on-screen one, and saves it as a
      // BMP file.
      PBUCCurveDiag theCanvas = new PBUCCurveDiag();
      theCanvas.HorizontalAlignment = HorizontalAlignment.Left;
      theCanvas.VerticalAlignment = VerticalAlignment.Top;
      theCanvas.BorderBrush = Brushes.Black;
      theCanvas.BorderThickness = new Thickness(1);

      theCanvas.Interactive = false;
      theCanvas.Data = this.theDiag;

      theCanvas.ViewDef = this.ucCurveDiag.ViewDef;

      theCanvas.Background = Brushes.White;
      theCanvas.OpacityMask = Brushes.White;

      // Do export
      ExportUCToPicFile export = new ExportUCToPicFile();
      export.Export(this, theCanvas, ExportUCToPicFile.FileTypeEnum.Bmp);
      }

    private void ExportToTextFile_Executed(object sender, ExecutedRoutedEventArgs e)
      {
      // SelectFileName yields null when no file is chosen, and then nothing is written; write
      // errors are shown as a message box instead of propagating.
      string name = ExportUCToPicFile.SelectFileName(Xlator.XI("24c92a25-ec42-4017-9874-ad3a42c69bf6", "Textfiler") + " (*.txt)|*.txt", ".txt");
      if (name == null) return;
      try
        {
        this.theDiag.ExportToTextFile(name);
        }
      catch (Exception ex)
        {
        MessageBox.Show(ex.Message);
        }
      }

    /// <summary>
    /// Parallel arrays: menu item i carries CommandParameter i and is served by handler i.
    /// </summary>
    MenuItem[] GetPosMenuItems = null;
    NotifyGetDiagPosDel[] GetPosMenuHandlers = null;

    /// <summary>
    /// Klumpigt sätt att ändra innehållet i en redan generad kontextmeny som har andra menyalternativ före.
    /// </summary>
    int OriginalMenuItemsCount;

    /// <summary>
    /// Removes what an earlier call added, then adds a separator and one item per text. Null
    /// arrays, empty arrays or arrays of unequal length leave only the original items. Example:
    /// texts {"A","B"} add a separator plus items with parameters 0 and 1.
    /// </summary>
    public void SetGetPosMenuItems(string[] commandtext, NotifyGetDiagPosDel[] handlers)
      {
      while (this.ctxMenu.Items.Count > this.OriginalMenuItemsCount)
        this.ctxMenu.Items.RemoveAt(this.OriginalMenuItemsCount);

      this.GetPosMenuHandlers = null;
      this.GetPosMenuItems = null;

      if (commandtext == null || handlers == null) return;
      if (commandtext.Length == 0 || commandtext.Length != handlers.Length) return;

      GetPosMenuHandlers = handlers;
      GetPosMenuItems = new MenuItem[commandtext.Length];
      this.ctxMenu.Items.Add(new Separator());
      for (int i = 0; i < commandtext.Length; i++)
        {
        MenuItem mi = new MenuItem();
        mi.Header = commandtext[i];
        mi.CommandTarget = this;
        mi.Command = MtrlCalcGUICommands.GetPos;
        mi.CommandParameter = i;
        this.ctxMenu.Items.Add(mi);
        GetPosMenuItems[i] = mi;
        }
      }

    /// <summary>
    /// Klumpigt sätt att överföra information i asynkront arbete och 
    /// verkligheten att pekartecknet alltid ändras mellan alla körningar.
    /// </summary>
    int GetPosIndex;
    /// <summary>
    /// Callback given to GetDiagPos; it uses the index stored when the command ran, since the
    /// position may arrive later.
    /// </summary>
    public void NotifyGotPos(Nullable<Point> pos)
      {
      this.GetPosMenuHandlers[this.GetPosIndex](pos);
      }
    private void GetPos_Executed(object sender, ExecutedRoutedEventArgs e)
      {
      if (sender == null) return;
      try
        {
        // The item's CommandParameter is unboxed as an int; any exception here or from starting
        // GetDiagPos is swallowed, so the command then does nothing.
        this.GetPosIndex = (int)e.Parameter;
        this.ucCurveDiag.GetDiagPos(this.NotifyGotPos);
        }
      catch (Exception)
        {
        }
      }

    /// <summary>
    /// Null means no view is waiting to be restored by the Data setter.
    /// </summary>
    PBDiagViewDef SavedViewDef = null;
    }
  }

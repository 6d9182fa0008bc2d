/*
 * Edits the bounds of an automatic parameter search: up to five variables, each with a min, max
 * and step count, plus one positive search limit. The caller sets AParams and fills the VarDef
 * entries before showing the dialog. Window_Loaded then shows one group box per search variable
 * and formats its values through the matching VarDefD. The five control arrays and VarDef are
 * parallel and indexed by variable. On OK the text is parsed into copies of the arrays, and
 * AParams is replaced by a new object and the dialog closed with true only when every field is
 * valid.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscGUIWPF;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.MiscNum.Opt;

namespace TELVINO.ConTeSt.MtrlCalcGUIWPF {
  /// <summary>
  /// Interaction logic for DlgGenSearchParams.xaml
  /// </summary>
  [SuppressMessage("ReSharper", "InconsistentNaming")]
  public partial class DlgGenSearchParams {
    /// <summary>
    /// AParams is read on load and replaced by a new instance on a successful OK, so the caller
    /// must read the property again after the dialog returns true.
    /// </summary>
    public NLOptAutoSearchParams AParams    { get; set; } = null;

    /// <summary>
    /// The constructor allocates one null slot per group box. The setter is private but the
    /// elements are not, so the caller must assign VarDef[i] for every index below
    /// AParams.MinX.Length before the window loads.
    /// </summary>
    public VarDefD[]             VarDef     { get; private set; } = null;

    private GroupBox[]  gbBoxes;
    private TextBlock[] tbHeader;
    private TELVINOTextBox[] tbxMin;
    private TELVINOTextBox[] tbxMax;
    private TELVINOTextBox[] tbxSteps;

    public DlgGenSearchParams() {
      InitializeComponent();
      // The order of the boxes here fixes each variable's index in all the parallel arrays below.
      gbBoxes = new GroupBox[] {gb1, gb2, gb3, gb4, gb5 };
      gbhdSearch.Text   = Xlator.XI("da7d31dc-5580-4e4e-8149-e86ca4fb09cb", "Sökning");
      VarDef            = new VarDefD[gbBoxes.Length];
      tbHeader          = new TextBlock[] { gbhdDMaxDrop28d, gbhdTempD, gbhdKappaTemp, gbhdTimeD, gbhdKappaTime };
      tbxMin            = new TELVINOTextBox[] { tbxDMaxDrop28dMin, tbxTempDMin, tbxKappaTempMin, tbxTimeDMin, tbxKappaTimeMin };
      tbxMax            = new TELVINOTextBox[] { tbxDMaxDrop28dMax, tbxTempDMax, tbxKappaTempMax, tbxTimeDMax, tbxKappaTimeMax };
      tbxSteps          = new TELVINOTextBox[] { tbxDMaxDrop28dSteps, tbxTempDSteps, tbxKappaTempSteps, tbxTimeDSteps, tbxKappaTimeSteps};

      txDMaxDrop28dMin.Text = txTempDMin.Text = txKappaTempMin.Text = txTimeDMin.Text = txKappaTimeMin.Text = Xlator.XI("557f11fe-9c0f-4aa9-a40f-ffb1f8b05ffe", "Min");
      txDMaxDrop28dMax.Text = txTempDMax.Text = txKappaTempMax.Text = txTimeDMax.Text = txKappaTimeMax.Text = Xlator.XI("40bf253b-f3e9-4bd2-a232-695ab5ae7f42", "Max");
      txDMaxDrop28dSteps.Text = txTempDSteps.Text = txKappaTempSteps.Text = txTimeDSteps.Text = txKappaTimeSteps.Text = Xlator.XI("5acdcc5b-3020-44b2-b7de-e41ffbe9b090", "Steg");

      txMaxError.Text   = Xlator.XI("d49d0a40-4395-4a9a-9c2e-af699ddad2d1", "Sökgräns");

      buOK.Content      = Xlator.XI("9162e789-f4ed-4246-a3ad-46a3ce3de8fb", "Ok");
      buCancel.Content  = Xlator.XI("6dfbcb16-bbfb-47bc-a4a9-5771d6a9c579", "Avbryt");

    }

    private void Window_Loaded(object sender, RoutedEventArgs e) {
      // All five boxes are hidden first so that unused ones stay hidden. For example, a parameter
      // set with two variables shows only gb1 and gb2.
      for (int i = 0; i < tbHeader.Length; i++) {
        gbBoxes[i].Visibility = Visibility.Hidden;
      }

      if (AParams == null) { return; }

      for (int i = 0; i < AParams.MinX.Length; i++) {
        gbBoxes[i].Visibility = Visibility.Visible;
        tbHeader[i].Text      = VarDef[i].NameAndUnit;

        tbxMin[i].Text        = VarDef[i].Format(AParams.MinX[i]);
        tbxMax[i].Text        = VarDef[i].Format(AParams.MaxX[i]);
        tbxSteps[i].Text      = AParams.StepX[i].ToString();
      }

      // The e3 format gives scientific notation with three decimals, so 0.0001 becomes 1.000e-004.
      tbxMaxError.Text        = $"{AParams.MaxSearchError:e3}";
    }

    private void buOK_Click(object sender, RoutedEventArgs e) {
      // When there is nothing to edit, OK behaves like cancel.
      if (AParams == null) {
        DialogResult = false;
        Close();
        return;
      }
      // Parsing goes into clones because a field rejected later in the loop must leave AParams
      // unchanged, even though earlier fields have already been written.
      double[] minX =(double[])AParams.MinX.Clone();
      double[] maxX = (double[])AParams.MaxX.Clone();
      int[] stepX = (int[])AParams.StepX.Clone();

      for (int i = 0; i < AParams.MinX.Length; i++) {
        if (!VarDef[i].Parse(tbxMin[i].Text, ref minX[i])) {
          MessageBox.Show(messageBoxText: Xlator.XI("906bb9c0-4dc0-43f8-af74-226d5018982b", "Ogiltig min. för ") + VarDef[i].Name,
                          caption: Xlator.XI("890194c0-bbab-4b4e-ab96-589ba7e7c7a4", "Avsluta dialog"),
                          button: MessageBoxButton.OK, icon: MessageBoxImage.Error);
          // Marking the event handled and returning keeps the dialog open so the user can correct
          // the field.
          e.Handled = true;
          return;
        }

        if (!VarDef[i].Parse(tbxMax[i].Text, ref maxX[i])) {
          MessageBox.Show(messageBoxText: Xlator.XI("80f5f175-73da-427f-9397-a95b8518ec91", "Ogiltig max. för ") + VarDef[i].Name,
                          caption: Xlator.XI("b716b22c-f081-4035-b7f2-419cc324e285", "Avsluta dialog"),
                          button: MessageBoxButton.OK, icon: MessageBoxImage.Error);
          e.Handled = true;
          return;
        }

        // Step counts are plain integers, so they are checked against the bounds 0 and 101 by
        // VariableHandler rather than by a VarDefD.
        if (!VariableHandler.Parse(tbxSteps[i].Text, ref stepX[i], 0, 101)) {
          MessageBox.Show(messageBoxText: Xlator.XI("05a91506-e264-4e98-ac43-123e7fe087b3", "Ogiltigt antal steg för ") + VarDef[i].Name,
                          caption: Xlator.XI("3059c373-d5e5-431c-a187-d32a6ef9dad8", "Avsluta dialog"),
                          button: MessageBoxButton.OK, icon: MessageBoxImage.Error);
          e.Handled = true;
          return;
        }

      }

      double maxSearchError;
      double tmpD = 0;
      // The limit must both parse and be strictly positive, so zero or a negative value is
      // rejected.
      if (!VariableHandler.Parse(tbxMaxError.Text, ref tmpD) || tmpD <= 0) {
        MessageBox.Show(messageBoxText: Xlator.XI("fec60802-f223-4505-b2f8-02a8a5fdd58d", "Ogiltig sökgräns"),
                        caption: Xlator.XI("4eb606aa-9d9a-4750-bc8d-03c56ec4e4c8", "Avsluta dialog"),
                        button: MessageBoxButton.OK, icon: MessageBoxImage.Error);
        e.Handled = true;
        return;
      }

      maxSearchError = tmpD;

      AParams = new NLOptAutoSearchParams(minX, maxX, stepX, maxSearchError);
      DialogResult = true;
      Close();
    }
  }
}

/*
 * Computes the temperature control curve of the free movement tests from five inputs: width, time
 * length, casting temperature, air temperature and HTC. SetNewMix only stores the mix.
 * NewMixStructure must follow to subscribe SetupChart to TempCtrl's NotifyInvalidated, fill the
 * boxes and draw. Each accepted box edit stores its value and calls Invalidate. Compute runs
 * CanCompute, PreCompute, the problem's ComputeWithoutFeedback and PostCompute in that order,
 * stopping at the first failure and collecting errors in Mix.Errors.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using TELVINO.ConTeSt.MtrlCalcBO;
using TELVINO.ConTeSt.PlotBaseBO;
using TELVINO.ConTeSt.PlotBaseGUIWPF;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Misc;

namespace TELVINO.ConTeSt.MtrlCalcGUIWPF
  {
  /// <summary>
  /// The temperature control curve of the free movement tests (FreeMovementTempCtrlCurve): a wall
  /// of the given width is simulated with the mix's fitted heat and strength parameters, and its
  /// temperature becomes the curve. A changed input drops the computed curve.
  /// </summary>
  public partial class UCFreeMovementCtrlTemp : MyMechUC
    {
    public ConcreteMixMech Mix { get; private set; }

    /// <summary>
    /// Dereferences Mix on each use, so it needs SetNewMix to have stored a mix first.
    /// </summary>
    private FreeMovementTempCtrlCurve TempCtrl => Mix.AFreeMovement.TempCtrlCurve;

    /// <summary>
    /// Last accepted text per input box, filled in NewMixStructure and passed by ref to
    /// ProcessAndValidateInput.
    /// </summary>
    private string prevWidth;
    private string prevTimeLength;
    private string prevCastingTemp;
    private string prevAirTemp;
    private string prevHTC;

    public UCFreeMovementCtrlTemp()
      {
      this.InitializeComponent();
      tbWidth.Text = VariableHandler.Thickness.NameAndUnit;
      tbTimeLength.Text = VariableHandler.SimTime.NameAndUnit;
      tbCastingTemp.Text = VariableHandler.CastingTemp.NameAndUnit;
      tbAirTemp.Text = VariableHandler.AirTemp.NameAndUnit;
      tbHTC.Text = VariableHandler.HTC.NameAndUnit;
      buCompute.Content = Xlator.XI("13ba0c5c-3e0d-4a37-b9d3-5c3336586a44", "Beräkna");
      this.ucchrtTemp.MNSetParent(this);
      }

    private void OnLoaded(object sender, RoutedEventArgs e)
      {
      }

    public void SetNewMix(ConcreteMixMech mix)
      {
      if (mix == null)
        {
        IsEnabled = false;
        return;
        }
      // Unlike on the strength reduction page, nothing is drawn or subscribed here;
      // NewMixStructure does that.
      Mix = mix;
      }

    public void NewMixStructure()
      {
      if (Mix == null) return;
      // From here on, every invalidation of TempCtrl redraws the chart and resets the Compute
      // button.
      TempCtrl.NotifyInvalidated += SetupChart;
      tbxWidth.Text = prevWidth = VariableHandler.Thickness.Format(TempCtrl.Width);
      tbxTimeLength.Text = prevTimeLength = VariableHandler.SimTime.Format(TempCtrl.TimeLengthd);
      tbxCastingTemp.Text = prevCastingTemp = VariableHandler.CastingTemp.Format(TempCtrl.CastingTemp);
      tbxAirTemp.Text = prevAirTemp = VariableHandler.AirTemp.Format(TempCtrl.AirTemp);
      tbxHTC.Text = prevHTC = VariableHandler.HTC.Format(TempCtrl.HTC);
      SetupChart();
      }

    private void SetupChart()
      {
      PBCurveDiag diag = new PBCurveDiag();
      diag.IsXTime = false;
      diag.Name = Xlator.XI("5f2ffb78-7343-47be-b813-322d3738eeaa", "Temperaturkontrollkurva");
      diag.XDef = VariableHandler.TimeRelRound15min;
      diag.YDef = VariableHandler.T;
      // Only a valid curve is drawn; otherwise the diagram keeps its axes and has no curve.
      if (TempCtrl.IsValid)
        diag.ListCurves.Add(new PBCurve(Xlator.XI("16ceb92e-befa-4cd7-b677-90787418f258", "beräknad styrkurva"), TempCtrl.TempCtrlCurve)
          {
          StyleDescr = new PBLineStyleDescr(Brushes.Red.GetColorAsByteArray(), 1, PBLineStyleDescr.StyleSolid, PBLineStyleDescr.MarkerType.None)
          });
      ucchrtTemp.Data = diag;
      // Compute is available only while no valid curve exists. After a success it stays disabled
      // until an input invalidates the curve.
      buCompute.IsEnabled = !TempCtrl.IsValid;
      }

    /// <summary>
    /// PreCompute builds the wall from the mix's parameters, the wall's problem computes its heat,
    /// and PostCompute takes the curve from the results.
    /// </summary>
    private void buCompute_Click(object sender, RoutedEventArgs e)
      {
      Mix.Errors.Clear();
      PProvider.UpdateErrors();
      // The && keeps PreCompute from running when CanCompute fails.
      bool ok = TempCtrl.CanCompute(Mix.Errors) && TempCtrl.PreCompute();
      if (ok)
        {
        // The finally block restores the cursor even if the computation throws.
        Mouse.OverrideCursor = Cursors.Wait;
        try
          {
          ok = TempCtrl.Problem.ComputeWithoutFeedback();
          // The problem's own errors are copied to the mix only on failure, and PostCompute is
          // skipped in that case.
          if (!ok) Mix.Errors.AddRange(TempCtrl.Problem.Errors);
          ok = ok && TempCtrl.PostCompute();
          }
        finally
          {
          Mouse.OverrideCursor = null;
          }
        }
      // Runs after success and failure alike, so the error list shows this attempt's outcome.
      PProvider.UpdateErrors();
      if (!ok)
        {
        MessageBox.Show(Xlator.XI("51ae7fe2-2db5-45c0-b14a-d53ce518069a", "Beräkningen misslyckades"),
          Xlator.XI("13ba0c5c-3e0d-4a37-b9d3-5c3336586a44", "Beräkna"), MessageBoxButton.OK, MessageBoxImage.Error);
        return;
        }
      SetupChart();
      TempCtrl.Changed();
      }

    private void tbxWidth_TELVINOValidate(object sender, RoutedEventArgs e)
      {
      // An accepted width is stored and the curve invalidated, while a rejected one marks the
      // event handled. The other four boxes follow the same pattern with their own variable
      // definitions.
      if (!ProcessAndValidateInput<double>(ref prevWidth, tbxWidth, () => TempCtrl.Width,
        x => { TempCtrl.Width = x; TempCtrl.Invalidate(); }, VariableHandler.Thickness)) e.Handled = true;
      }

    private void tbxTimeLength_TELVINOValidate(object sender, RoutedEventArgs e)
      {
      if (!ProcessAndValidateInput<double>(ref prevTimeLength, tbxTimeLength, () => TempCtrl.TimeLengthd,
        x => { TempCtrl.TimeLengthd = x; TempCtrl.Invalidate(); }, VariableHandler.SimTime)) e.Handled = true;
      }

    private void tbxCastingTemp_TELVINOValidate(object sender, RoutedEventArgs e)
      {
      if (!ProcessAndValidateInput<double>(ref prevCastingTemp, tbxCastingTemp, () => TempCtrl.CastingTemp,
        x => { TempCtrl.CastingTemp = x; TempCtrl.Invalidate(); }, VariableHandler.CastingTemp)) e.Handled = true;
      }

    private void tbxAirTemp_TELVINOValidate(object sender, RoutedEventArgs e)
      {
      if (!ProcessAndValidateInput<double>(ref prevAirTemp, tbxAirTemp, () => TempCtrl.AirTemp,
        x => { TempCtrl.AirTemp = x; TempCtrl.Invalidate(); }, VariableHandler.AirTemp)) e.Handled = true;
      }

    private void tbxHTC_TELVINOValidate(object sender, RoutedEventArgs e)
      {
      if (!ProcessAndValidateInput<double>(ref prevHTC, tbxHTC, () => TempCtrl.HTC,
        x => { TempCtrl.HTC = x; TempCtrl.Invalidate(); }, VariableHandler.HTC)) e.Handled = true;
      }
    }
  }

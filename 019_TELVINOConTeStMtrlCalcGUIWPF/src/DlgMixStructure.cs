/*
 * A WPF dialog for editing a concrete mix structure. For maturity, reference strength, heat and
 * strength reduction it picks calculate, known or not used. Known parameters are edited through
 * sub-dialogs, and it keeps lists of water baths and semi-adiabatic tests. Window_Loaded builds
 * the working struct TmpCMStruct, every handler reads and writes only that struct, and only OK
 * writes it back into CMStruct. The Enable methods chain: maturity and reference-strength changes
 * refresh the water-bath group, and heat changes refresh the semi-adiabatic group. Each list box
 * mirrors its list by position, so every add, replace or remove is applied to both at the same
 * index.
 */
#region Using directives

using System;
using System.Windows;
using System.Windows.Controls;

using TELVINO.ConTeSt.MtrlCalcBO;

#endregion

namespace TELVINO.ConTeSt.MtrlCalcGUIWPF
{
  /// <summary>
  /// Interaction logic for DlgMixStructure.xaml
  /// </summary>
  public partial class DlgMixStructure : Window
  {
    
    #region Field variables

    /// <summary>
    /// Working struct that every handler edits; it is created in Window_Loaded, so the handlers
    /// assume that event has already run.
    /// </summary>
    private ConcreteMixStruct TmpCMStruct;

    #endregion
    #region Properties

    /// <summary>
    /// The caller may set this before showing the dialog to edit an existing struct, or leave it
    /// null. After OK, a non-null value has been updated in place through SetTo, so the caller's
    /// reference sees the result; a null value is replaced by the working struct itself.
    /// </summary>
    public ConcreteMixStruct CMStruct { get; set; }

    #endregion
    #region Constructors
    
    /// <summary>
    /// InitializeComponent must run first because it creates the named controls the following lines
    /// write to. Each visible text is then passed through MiscNoSer.Xlator.XI together with a fixed
    /// identifier and Swedish text.
    /// </summary>
    public DlgMixStructure()
    {
      InitializeComponent();
      this.Title = MiscNoSer.Xlator.XI("183d6200-200e-4157-9aee-7e9cf37af150",
        "Parametrar och datastruktur");
      gbhdMaturity.Text = MiscNoSer.Xlator.XI("860a605c-c58e-4000-85c7-86a37515924b",
        "Parametrar för mognad");
      rbMaturityCalc.Content = MiscNoSer.Xlator.XI("217844fd-6708-434e-8f4f-69f3a5aa19bc",
        "Beräkna");
      rbMaturityKnown.Content = MiscNoSer.Xlator.XI("12471cdf-85bb-4d10-be76-c5c4bc901b24",
        "Kända");
      buMaturityEdit.Content = MiscNoSer.Xlator.XI("b9955dfd-d4ab-4b9f-a1f8-e04e958a3f64",
        "Redigera...");
      gbhdRefFcc.Text = MiscNoSer.Xlator.XI("37dc9367-fb48-4dc6-aada-0bf8d01f5e42",
        "Parametrar för referenshållfasthet");
      rbRefFccCalc.Content = MiscNoSer.Xlator.XI("0452611f-dbe4-4b53-9f89-261ac7ab0ad8",
        "Beräkna");
      rbRefFccKnown.Content = MiscNoSer.Xlator.XI("9f15f835-6fea-48df-914e-fd4b068b02bf",
        "Kända");
      rbRefFccNotUsed.Content = MiscNoSer.Xlator.XI("32bb3ed3-da80-4231-985a-d043b3abe668",
        "Ej använda");
      buRefFccEdit.Content = MiscNoSer.Xlator.XI("3b5901d5-4d6d-41d2-9bc7-883ac829f92b",
        "Redigera...");
      gbhdHeat.Text = MiscNoSer.Xlator.XI("f33d44ff-c757-4eaa-8df4-d7713fd3580d",
        "Parametrar för värme");
      rbHeatCalc.Content = MiscNoSer.Xlator.XI("83bcad75-811d-4847-b540-9db25ee84265",
        "Beräkna");
      rbHeatKnown.Content = MiscNoSer.Xlator.XI("a5e41a05-9f1e-4537-9977-e1a9fee9bd8c",
        "Kända");
      rbHeatNotUsed.Content = MiscNoSer.Xlator.XI("c9318beb-8b30-4920-9c66-03e13a7f5da1",
        "Ej använda");
      buHeatEdit.Content = MiscNoSer.Xlator.XI("da92b489-8b48-4ee3-a024-f990896af2ee",
        "Redigera...");
      gbhdFccRed.Text = MiscNoSer.Xlator.XI("9cce5d78-2b8b-46fd-8834-5d8319ebb0fc",
        "Parametrar för reduktion av hållfasthet");
      rbFccRedCalc.Content = MiscNoSer.Xlator.XI("45db3673-383a-47a1-8bf7-a34d214c7cd9",
        "Beräkna");
      rbFccRedNotUsed.Content = MiscNoSer.Xlator.XI("bf8fe1f5-89f0-4611-9ce0-c4810f536e4e",
        "Ej använda");
      gbhdWaterBaths.Text = MiscNoSer.Xlator.XI("a6855a72-05a3-4306-a5fe-e76cb3166e7d",
        "Vattenbad för mognad och hållfasthet");
      txWaterBathName.Text = MiscNoSer.Xlator.XI("40f682a6-c6b3-466b-aa59-9a3ef56857e3",
        "Namn");
      txWaterBathTemp.Text = MiscNoSer.Xlator.XI("dc8b2f44-c957-43da-b869-ff8fd299faef",
        "Måltemperatur (°C)");
      buWaterBathAdd.Content = MiscNoSer.Xlator.XI("c373994d-0acc-4d93-ab1d-56f24becb315",
        "Nytt");
      buWaterBathChange.Content = MiscNoSer.Xlator.XI("d56949b2-be67-4896-9fea-2ed5830f4384",
        "Ändra");
      buWaterBathDelete.Content = MiscNoSer.Xlator.XI("e4fc55d5-0be0-4e46-ace6-d5f665872bd1",
        "Ta bort");
      gbhdSemiAds.Text = MiscNoSer.Xlator.XI("63f9573d-8db4-4593-a5d0-0e491f3ac9b9",
        "Semiadiabattester för värme");
      txSemiAdName.Text = MiscNoSer.Xlator.XI("4db9c997-0721-48d5-909a-fe2d8e97ddf7",
        "Namn");
      buSemiAdAdd.Content = MiscNoSer.Xlator.XI("3cdc9d5e-0f29-495b-8c6b-56a18b0bf51d",
        "Nytt");
      buSemiAdChange.Content = MiscNoSer.Xlator.XI("f5dacde5-12a5-41fa-82de-e9d0160f8496",
        "Ändra");
      buSemiAdDelete.Content = MiscNoSer.Xlator.XI("577cc7f4-d9db-45b3-96d0-89c08beb405f",
        "Ta bort");
      buSaveAsDef.Content = MiscNoSer.Xlator.XI("4d7b23af-c167-4b3b-a9f7-1262d5551bbc",
        "Spara som standard");
      buOK.Content = MiscNoSer.Xlator.XI("5cdf0f4d-4bc7-43c6-9f8a-a453756a52a9",
        "Ok");
      buCancel.Content = MiscNoSer.Xlator.XI("22af5f6a-3bb1-40c8-ac27-80c98ea3e3a8",
        "Avbryt");
    }

    #endregion
    #region Methods

    #region Event handlers

    /// <summary>
    /// Builds the working struct with the copy constructor, from CMStruct if the caller supplied
    /// one, otherwise from the static DefMix. The list boxes are filled in list order so that a
    /// list-box index equals the list index, which Change, Delete and the SelectionChanged handlers
    /// rely on.
    /// </summary>
    private void Window_Loaded(object sender, RoutedEventArgs e)
    {
      if (CMStruct != null)
      {
        TmpCMStruct = new ConcreteMixStruct(CMStruct);
      }
      else
      {
        TmpCMStruct = new ConcreteMixStruct(ConcreteMixStruct.DefMix);
      }
      lbxWaterBaths.Items.Clear();
      foreach (WaterBathDef wb in TmpCMStruct.ListWaterBathDefs)
      {
        lbxWaterBaths.Items.Add(wb.ToString());
      }
      tbxWaterBathName.Text = "";
      tbxWaterBathTemp.Text = "";
      lbxSemiAds.Items.Clear();
      foreach (SemiAdDef sa in TmpCMStruct.ListSemiAdDefs)
      {
        lbxSemiAds.Items.Add(sa.ToString());
      }
      tbxSemiAdName.Text = "";
      // InitFccRed does not call any Enable method, so the EnableWaterBath call that follows is
      // what brings the water-bath group in line with the loaded strength-reduction choice.
      InitMaturity();
      InitRefFcc();
      InitHeat();
      InitFccRed();
      EnableWaterBath();
      EnableSemiAd();
    }
    
    #region Maturity

    /// <summary>
    /// Only the Calc and Known values check a radio button; any other value leaves both unchecked,
    /// but EnableMaturity still runs and treats it like Calc.
    /// </summary>
    private void InitMaturity()
    {
      switch (TmpCMStruct.UsedMaturity)
      {
        case ConcreteMixStruct.UsedType.UTCalc:
          rbMaturityCalc.IsChecked = true;
          break;
        case ConcreteMixStruct.UsedType.UTKnown:
          rbMaturityKnown.IsChecked = true;
          break;
      }
      EnableMaturity();
    }

    /// <summary>
    /// Known shows the parameter text and enables its edit button; any other choice blanks and
    /// disables them. It ends with EnableWaterBath because maturity set to Calc is one of the
    /// conditions that enable the water-bath group.
    /// </summary>
    private void EnableMaturity()
    {
      if (TmpCMStruct.UsedMaturity == ConcreteMixStruct.UsedType.UTKnown)
      {
        txMaturityParams.Text = TmpCMStruct.MaturityParams.ToString();
        txMaturityParams.IsEnabled = true;
        buMaturityEdit.IsEnabled = true;
      }
      else
      {
        txMaturityParams.Text = "";
        txMaturityParams.IsEnabled = false;
        buMaturityEdit.IsEnabled = false;
      }
      EnableWaterBath();
    }

    #endregion Maturity
    #region RefFcc

    /// <summary>
    /// Maps each of the three choices to its radio button, then refreshes the parameter controls
    /// and the water-bath group through EnableRefFcc.
    /// </summary>
    private void InitRefFcc()
    {
      switch (TmpCMStruct.UsedRefFcc)
      {
        case ConcreteMixStruct.UsedType.UTCalc:
          rbRefFccCalc.IsChecked = true;
          break;
        case ConcreteMixStruct.UsedType.UTKnown:
          rbRefFccKnown.IsChecked = true;
          break;
        case ConcreteMixStruct.UsedType.UTNotUsed:
          rbRefFccNotUsed.IsChecked = true;
          break;
      }
      EnableRefFcc();
    }

    /// <summary>
    /// Same pattern as EnableMaturity. Reference strength set to Calc is also a water-bath
    /// condition, hence the EnableWaterBath call at the end.
    /// </summary>
    private void EnableRefFcc()
    {
      if (TmpCMStruct.UsedRefFcc == ConcreteMixStruct.UsedType.UTKnown)
      {
        txRefFccParams.Text = TmpCMStruct.RefFccParams.ToString();
        txRefFccParams.IsEnabled = true;
        buRefFccEdit.IsEnabled = true;
      }
      else
      {
        txRefFccParams.Text = "";
        txRefFccParams.IsEnabled = false;
        buRefFccEdit.IsEnabled = false;
      }
      EnableWaterBath();
    }

    #endregion RefFcc
    #region Heat

    /// <summary>
    /// Maps each of the three choices to its radio button, then refreshes the parameter controls
    /// and the semi-adiabatic group through EnableHeat.
    /// </summary>
    private void InitHeat()
    {
      switch (TmpCMStruct.UsedHeat)
      {
        case ConcreteMixStruct.UsedType.UTCalc:
          rbHeatCalc.IsChecked = true;
          break;
        case ConcreteMixStruct.UsedType.UTKnown:
          rbHeatKnown.IsChecked = true;
          break;
        case ConcreteMixStruct.UsedType.UTNotUsed:
          rbHeatNotUsed.IsChecked = true;
          break;
      }
      EnableHeat();
    }

    /// <summary>
    /// Known shows and enables the heat parameters. The trailing EnableSemiAd call keeps the
    /// semi-adiabatic group in step with the heat choice.
    /// </summary>
    private void EnableHeat()
    {
      if (TmpCMStruct.UsedHeat == ConcreteMixStruct.UsedType.UTKnown)
      {
        txHeatParams.Text = TmpCMStruct.HeatParams.ToString();
        txHeatParams.IsEnabled = true;
        buHeatEdit.IsEnabled = true;
      }
      else
      {
        txHeatParams.Text = "";
        txHeatParams.IsEnabled = false;
        buHeatEdit.IsEnabled = false;
      }
      EnableSemiAd();
    }

    #endregion Heat
    #region FccRed

    /// <summary>
    /// Strength reduction has no Known option and no parameter box, so only the radio button is set
    /// here.
    /// </summary>
    private void InitFccRed()
    {
      switch (TmpCMStruct.UsedFccRed)
      {
        case ConcreteMixStruct.UsedType.UTCalc:
          rbFccRedCalc.IsChecked = true;
          break;
        case ConcreteMixStruct.UsedType.UTNotUsed:
          rbFccRedNotUsed.IsChecked = true;
          break;
      }
    }

    #endregion FccRed
    #region WaterBath

    /// <summary>
    /// Water baths are editable when any of maturity, reference strength or strength reduction is
    /// Calc. Example: Known, NotUsed, Calc gives enabled; Known, Known, NotUsed gives disabled.
    /// </summary>
    private void EnableWaterBath()
    {
      gbWaterBaths.IsEnabled = (TmpCMStruct.UsedMaturity == ConcreteMixStruct.UsedType.UTCalc)
        || (TmpCMStruct.UsedRefFcc == ConcreteMixStruct.UsedType.UTCalc)
        || (TmpCMStruct.UsedFccRed == ConcreteMixStruct.UsedType.UTCalc);
    }

    #endregion WaterBath
    #region SemiAd

    /// <summary>
    /// Semi-adiabatic tests are editable only while heat is Calc.
    /// </summary>
    private void EnableSemiAd()
    {
      gbSemiAds.IsEnabled = (TmpCMStruct.UsedHeat == ConcreteMixStruct.UsedType.UTCalc);
    }

    #endregion SemiAd

    /// <summary>
    /// The only rule checked: strength reduction cannot be Calc while reference strength is
    /// NotUsed. Reference strength set to Calc or Known passes. Both save-as-default and OK call
    /// this before using the working struct.
    /// </summary>
    private bool ValidateResults()
    {
      if (TmpCMStruct.UsedFccRed == ConcreteMixStruct.UsedType.UTCalc
        && TmpCMStruct.UsedRefFcc == ConcreteMixStruct.UsedType.UTNotUsed)
      {
        MessageBox.Show(MiscNoSer.Xlator.XI("fbe56e2b-059e-41af-957d-c81be257267f",
          "Kan inte beräkna reduktion av hållfasthet utan hållfasthetsparametrar."),
          MiscNoSer.Xlator.XI("c2e7ce57-c25c-4b41-b232-825a968c31fd",
          "Fel"), MessageBoxButton.OK, MessageBoxImage.Error);
        return false;
      }
      return true;
    }

    /// <summary>
    /// The dialog stays open in every case. If MtrlCalcSettings.Save fails, DefMix has already been
    /// replaced in memory and only an error message is shown.
    /// </summary>
    private void buSaveAsDef_Click(object sender, RoutedEventArgs e)
    {
      if (!ValidateResults())
      {
        return;
      }
      // The default takes a copy of the working struct, so later edits do not change it.
      ConcreteMixStruct.DefMix = new ConcreteMixStruct(TmpCMStruct);
      if (!MtrlCalcSettings.Save())
      {
        MessageBox.Show(MiscNoSer.Xlator.XI("4a4b61bf-4caf-4e7b-ba44-3b779b8655fb",
          "Kan inte spara som standard."),
          MiscNoSer.Xlator.XI("3a35af22-0488-4fff-9856-94dccf41d296",
          "Fel"), MessageBoxButton.OK, MessageBoxImage.Error);
      }
    }

    /// <summary>
    /// On failed validation the click is marked handled and the dialog stays open. On success the
    /// result goes back through SetTo or plain assignment, as described for CMStruct.
    /// </summary>
    private void buOK_Click(object sender, RoutedEventArgs e)
    {
      if (!ValidateResults())
      {
        e.Handled = true;
        return;
      }
      if (CMStruct != null)
      {
        CMStruct.SetTo(TmpCMStruct);
      }
      else
      {
        CMStruct = TmpCMStruct;
      }
      // This true value is what the caller's ShowDialog returns, telling it to read CMStruct.
      this.DialogResult = true;
      this.Close();
    }

    /// <summary>
    /// The sub-dialog gets the working struct's current maturity parameters. Only when it returns
    /// true are its values copied back with SetTo into the existing parameter object, and
    /// EnableMaturity then refreshes the displayed text.
    /// </summary>
    private void buMaturityEdit_Click(object sender, RoutedEventArgs e)
    {
      DlgMatParam dlg = new DlgMatParam();
      dlg.Owner = this;
      dlg.Param = TmpCMStruct.MaturityParams;
      if (dlg.ShowDialog() == true)
      {
        TmpCMStruct.MaturityParams.SetTo(dlg.Param);
        EnableMaturity();
      }
    }

    /// <summary>
    /// Every radio handler checks IsChecked, so the enum is written only when this button is
    /// actually selected, and the matching Enable method then refreshes the dependent controls.
    /// </summary>
    private void rbMaturityCalc_Click(object sender, RoutedEventArgs e)
    {
      if (rbMaturityCalc.IsChecked == true)
      {
        TmpCMStruct.UsedMaturity = ConcreteMixStruct.UsedType.UTCalc;
        EnableMaturity();
      }
    }

    private void rbMaturityKnown_Click(object sender, RoutedEventArgs e)
    {
      if (rbMaturityKnown.IsChecked == true)
      {
        TmpCMStruct.UsedMaturity = ConcreteMixStruct.UsedType.UTKnown;
        EnableMaturity();
      }
    }

    private void rbRefFccCalc_Click(object sender, RoutedEventArgs e)
    {
      if (rbRefFccCalc.IsChecked == true)
      {
        TmpCMStruct.UsedRefFcc = ConcreteMixStruct.UsedType.UTCalc;
        EnableRefFcc();
      }
    }

    private void rbRefFccKnown_Click(object sender, RoutedEventArgs e)
    {
      if (rbRefFccKnown.IsChecked == true)
      {
        TmpCMStruct.UsedRefFcc = ConcreteMixStruct.UsedType.UTKnown;
        EnableRefFcc();
      }
    }

    private void rbRefFccNotUsed_Click(object sender, RoutedEventArgs e)
    {
      if (rbRefFccNotUsed.IsChecked == true)
      {
        TmpCMStruct.UsedRefFcc = ConcreteMixStruct.UsedType.UTNotUsed;
        EnableRefFcc();
      }
    }

    /// <summary>
    /// Same flow as the maturity editor, applied to the reference-strength parameters.
    /// </summary>
    private void buRefFccEdit_Click(object sender, RoutedEventArgs e)
    {
      DlgFccParam dlg = new DlgFccParam();
      dlg.Owner = this;
      dlg.Param = TmpCMStruct.RefFccParams;
      if (dlg.ShowDialog() == true)
      {
        TmpCMStruct.RefFccParams.SetTo(dlg.Param);
        EnableRefFcc();
      }
    }

    private void rbHeatCalc_Click(object sender, RoutedEventArgs e)
    {
      if (rbHeatCalc.IsChecked == true)
      {
        TmpCMStruct.UsedHeat = ConcreteMixStruct.UsedType.UTCalc;
        EnableHeat();
      }
    }

    private void rbHeatKnown_Click(object sender, RoutedEventArgs e)
    {
      if (rbHeatKnown.IsChecked == true)
      {
        TmpCMStruct.UsedHeat = ConcreteMixStruct.UsedType.UTKnown;
        EnableHeat();
      }
    }

    private void rbHeatNotUsed_Click(object sender, RoutedEventArgs e)
    {
      if (rbHeatNotUsed.IsChecked == true)
      {
        TmpCMStruct.UsedHeat = ConcreteMixStruct.UsedType.UTNotUsed;
        EnableHeat();
      }
    }

    /// <summary>
    /// Same flow as the maturity editor, applied to the heat parameters; EnableHeat then also
    /// refreshes the semi-adiabatic group.
    /// </summary>
    private void buHeatEdit_Click(object sender, RoutedEventArgs e)
    {
      DlgHeatParam dlg = new DlgHeatParam();
      dlg.Owner = this;
      dlg.Param = TmpCMStruct.HeatParams;
      if (dlg.ShowDialog() == true)
      {
        TmpCMStruct.HeatParams.SetTo(dlg.Param);
        EnableHeat();
      }
    }

    /// <summary>
    /// Strength reduction has no Enable method of its own, so its handlers refresh the water-bath
    /// group directly.
    /// </summary>
    private void rbFccRedCalc_Click(object sender, RoutedEventArgs e)
    {
      if (rbFccRedCalc.IsChecked == true)
      {
        TmpCMStruct.UsedFccRed = ConcreteMixStruct.UsedType.UTCalc;
        EnableWaterBath();
      }
    }

    private void rbFccRedNotUsed_Click(object sender, RoutedEventArgs e)
    {
      if (rbFccRedNotUsed.IsChecked == true)
      {
        TmpCMStruct.UsedFccRed = ConcreteMixStruct.UsedType.UTNotUsed;
        EnableWaterBath();
      }
    }

    /// <summary>
    /// The name is trimmed and must not be empty, and the temperature must parse through
    /// Misc.VariableHandler.Parse. A duplicate needs both the same name, compared with
    /// case-sensitive Equals, and exactly the same temperature. So "A" at 20 and "A" at 25 can both
    /// be added, but a second "A" at 20 is rejected. The new entry is appended to both the list and
    /// the list box.
    /// </summary>
    private void buWaterBathAdd_Click(object sender, RoutedEventArgs e)
    {
      string waterbathname = tbxWaterBathName.Text.Trim();
      if (String.IsNullOrEmpty(waterbathname))
      {
        MessageBox.Show(MiscNoSer.Xlator.XI("32861a7d-7593-4ed7-b527-0316d3c32ec5",
          "Ogiltigt namn för vattenbad."));
        return;
      }
      double targettemp = 0;
      if (!Misc.VariableHandler.Parse(tbxWaterBathTemp.Text, ref targettemp))
      {
        MessageBox.Show(MiscNoSer.Xlator.XI("a14f5191-ee64-47da-a0d3-1d99c4a0bdd6",
          "Ogiltig måltemperatur för vattenbad."));
        return;
      }
      WaterBathDef newdef = new WaterBathDef(waterbathname, targettemp);
      WaterBathDef found = TmpCMStruct.ListWaterBathDefs.Find(d =>
      {
        return (d.Name.Equals(newdef.Name)
          && (d.TargetTemp == newdef.TargetTemp));
      });
      if (found != null)
      {
        MessageBox.Show(MiscNoSer.Xlator.XI("5108f9ff-9b85-4b45-94d2-6ca6fbce7df2",
          "Vattenbadet finns redan."));
        return;
      }
      TmpCMStruct.ListWaterBathDefs.Add(newdef);
      lbxWaterBaths.Items.Add(newdef.ToString());
    }

    /// <summary>
    /// Does nothing without a selection. The duplicate search covers the whole list, including the
    /// selected entry, so pressing Change with unchanged name and temperature reports that the bath
    /// already exists. A valid change replaces the entry at the same index in both the list and the
    /// list box.
    /// </summary>
    private void buWaterBathChange_Click(object sender, RoutedEventArgs e)
    {
      int index = lbxWaterBaths.SelectedIndex;
      if (index < 0)
      {
        return;
      }
      string waterbathname = tbxWaterBathName.Text.Trim();
      if (String.IsNullOrEmpty(waterbathname))
      {
        MessageBox.Show(MiscNoSer.Xlator.XI("108be61f-b8a7-4c23-86ff-7014a59246f9",
          "Ogiltigt namn för vattenbad."));
        return;
      }
      double targettemp = 0;
      if (!Misc.VariableHandler.Parse(tbxWaterBathTemp.Text, ref targettemp))
      {
        MessageBox.Show(MiscNoSer.Xlator.XI("ae07f24b-f662-4311-9e77-a60524285062",
          "Ogiltig måltemperatur för vattenbad."));
        return;
      }
      WaterBathDef newdef = new WaterBathDef(waterbathname, targettemp);
      WaterBathDef found = TmpCMStruct.ListWaterBathDefs.Find(d =>
      {
        return (d.Name.Equals(newdef.Name)
          && (d.TargetTemp == newdef.TargetTemp));
      });
      if (found != null)
      {
        MessageBox.Show(MiscNoSer.Xlator.XI("7c2f59bd-7fd5-4098-816b-a434464bb6bf",
          "Vattenbadet finns redan."));
        return;
      }
      TmpCMStruct.ListWaterBathDefs[index] = newdef;
      lbxWaterBaths.Items[index] = newdef.ToString();
    }

    /// <summary>
    /// Removes the selected entry at the same index from both the list and the list box, keeping
    /// their positions aligned.
    /// </summary>
    private void buWaterBathDelete_Click(object sender, RoutedEventArgs e)
    {
      int index = lbxWaterBaths.SelectedIndex;
      if (index < 0)
      {
        return;
      }
      TmpCMStruct.ListWaterBathDefs.RemoveAt(index);
      lbxWaterBaths.Items.RemoveAt(index);
    }

    #endregion Event handlers

    /// <summary>
    /// The index is -1 when nothing is selected, for example after a delete, and the text boxes are
    /// then left as they are. The temperature is shown with F0, so a stored 20.6 appears as "21",
    /// and pressing Change afterwards would store 21.
    /// </summary>
    private void lbxWaterBaths_SelectionChanged(object sender,
      SelectionChangedEventArgs e)
    {
      int index = lbxWaterBaths.SelectedIndex;
      if (index < 0)
      {
        return;
      }
      tbxWaterBathName.Text = TmpCMStruct.ListWaterBathDefs[index].Name;
      tbxWaterBathTemp.Text = String.Format("{0:F0}", TmpCMStruct.ListWaterBathDefs[index].TargetTemp);
    }

    /// <summary>
    /// Copies only the name, since a semi-adiabatic test has no other field edited here.
    /// </summary>
    private void lbxSemiAds_SelectionChanged(object sender,
      SelectionChangedEventArgs e)
    {
      int index = lbxSemiAds.SelectedIndex;
      if (index < 0)
      {
        return;
      }
      tbxSemiAdName.Text = TmpCMStruct.ListSemiAdDefs[index].Name;
    }

    /// <summary>
    /// A duplicate is any existing entry with the same name under case-sensitive Equals. A new
    /// entry is appended to both the list and the list box.
    /// </summary>
    private void buSemiAdAdd_Click(object sender, RoutedEventArgs e)
    {
      string semiadname = tbxSemiAdName.Text.Trim();
      if (String.IsNullOrEmpty(semiadname))
      {
        MessageBox.Show(MiscNoSer.Xlator.XI("5cac9cb4-4c7d-4e90-9855-e20ebccebe34",
          "Ogiltigt namn för semiadiabattestet."));
        return;
      }
      SemiAdDef newdef = new SemiAdDef(semiadname);
      SemiAdDef found = TmpCMStruct.ListSemiAdDefs.Find(d =>
      {
        return (d.Name.Equals(newdef.Name));
      });
      if (found != null)
      {
        MessageBox.Show(MiscNoSer.Xlator.XI("e349aa18-ea57-44e2-b94c-5677ddd858f7",
          "Semiadiabattestet finns redan."));
        return;
      }
      TmpCMStruct.ListSemiAdDefs.Add(newdef);
      lbxSemiAds.Items.Add(newdef.ToString());
    }

    /// <summary>
    /// The name search includes the selected entry, so Change succeeds only when the new name
    /// differs from every existing name, including the current one. The entry is replaced at the
    /// same index in both places.
    /// </summary>
    private void buSemiAdChange_Click(object sender, RoutedEventArgs e)
    {
      int index = lbxSemiAds.SelectedIndex;
      if (index < 0)
      {
        return;
      }
      string semiadname = tbxSemiAdName.Text.Trim();
      if (String.IsNullOrEmpty(semiadname))
      {
        MessageBox.Show(MiscNoSer.Xlator.XI("f39b585c-7ff7-4641-887d-4eee9696777c",
          "Ogiltigt namn för semiadiabattestet."));
        return;
      }
      SemiAdDef newdef = new SemiAdDef(semiadname);
      SemiAdDef found = TmpCMStruct.ListSemiAdDefs.Find(d =>
      {
        return (d.Name.Equals(newdef.Name));
      });
      if (found != null)
      {
        MessageBox.Show(MiscNoSer.Xlator.XI("096cabdd-a834-46bd-b699-45a64b971d0f",
          "Semiadiabattestet finns redan."));
        return;
      }
      TmpCMStruct.ListSemiAdDefs[index] = newdef;
      lbxSemiAds.Items[index] = newdef.ToString();
    }

    /// <summary>
    /// Removes the selected entry at the same index from both the list and the list box.
    /// </summary>
    private void buSemiAdDelete_Click(object sender, RoutedEventArgs e)
    {
      int index = lbxSemiAds.SelectedIndex;
      if (index < 0)
      {
        return;
      }
      TmpCMStruct.ListSemiAdDefs.RemoveAt(index);
      lbxSemiAds.Items.RemoveAt(index);
    }

    #endregion Methods

  }

}

/*
 * Lets the user edit a ConcreteMixMechStruct in a WPF dialog. The struct holds a UsedType choice
 * for each of UsedMaturity, UsedRefFcc, UsedHeat, UsedFccRed and UsedMech, plus lists of water
 * baths, semi-adiabatic tests and creep ages and two free-movement sample counts. Window_Loaded
 * copies CMStruct, or a default mix when it is null, into TmpCMStruct, and every handler edits
 * only that copy. The radio-button handlers store a choice and call the Enable methods, which
 * refresh parameter summaries and enable or disable edit buttons and group boxes. OK validates and
 * then copies TmpCMStruct back into CMStruct, or hands the copy itself out when no CMStruct was
 * given. Each list box holds ToString texts in the same order as its backing list, so one selected
 * index addresses both.
 */
using System;
using System.Windows;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MtrlCalcBO;
using TELVINO.ConTeSt.MiscGUIWPF;
using Xlator = TELVINO.ConTeSt.MiscNoSer.Xlator;

namespace TELVINO.ConTeSt.MtrlCalcGUIWPF;

//! Dialoguruta för parametrar för data i betongmix.
public partial class DlgMixStructureMech : Window
{
	//! Lokal kopia av parametrarna för mix.
	ConcreteMixMechStruct TmpCMStruct;

	/************************************************************/
	//!  CMStruct

	/// <summary>Parametrar för mix. Ingående värden och
	/// omräknade värden.Anges innan dialogrutan anropas och
	/// returneras uppdaterad. </summary>
	public ConcreteMixMechStruct CMStruct { get; set; }

	/************************************************************/
	/// <summary>Konstruktor.</summary>

	public DlgMixStructureMech()
	{
		// Creates the named controls from the XAML, so it must run before any of the text
		// assignments below touch them.
		InitializeComponent();

		// Every caption is fetched through Xlator.XI with its own key and Swedish text, so a new
		// or renamed control needs its own call here.
		this.Title = Xlator.XI("d7f979f5-1ab5-4f7a-9cb2-d711b7e14419", "Parametrar och datastruktur");

		// Maturity has only Calc and Known buttons, unlike reference strength and heat, which also
		// have a not-used button.
		this.gbhdMaturity.Text = Xlator.XI("26ee720c-fd19-4834-8126-5413ae6924b0", "Parametrar för mognad");
		this.rbMaturityCalc.Content = Xlator.XI("8c3c679f-dcae-4dbd-8f04-3acadc7b4cbc", "Beräkna");
		this.rbMaturityKnown.Content = Xlator.XI("e45235fc-a682-4d04-9543-1241a0a1ec23", "Kända");
		this.buMaturityEdit.Content = Xlator.XI("c799a1c9-f49a-4d9a-9faa-e7fa8986db0a", "Redigera...");

		this.gbhdRefFcc.Text = Xlator.XI("376f1bb9-6762-4620-9908-56ec4d65e103", "Parametrar för referenshållfasthet");
		this.rbRefFccCalc.Content = Xlator.XI("6cef4046-c691-4557-acb5-013c7c56f343", "Beräkna");
		this.rbRefFccKnown.Content = Xlator.XI("f5fdd5ef-c2ef-4184-a8d4-ff0b92eac3b7", "Kända");
		this.rbRefFccNotUsed.Content = Xlator.XI("9e2d9de7-1e8c-4f94-8af9-f37ca2cb9768", "Ej använda");
		this.buRefFccEdit.Content = Xlator.XI("375b5b84-eaa9-4175-8df4-b6c1fba058a3", "Redigera...");

		this.gbhdHeat.Text = Xlator.XI("6600c373-0665-4dc3-952d-6fb772d3c769", "Parametrar för värme");
		this.rbHeatCalc.Content = Xlator.XI("038416b3-779d-4f2e-bbf2-8d5785c654b8", "Beräkna");
		this.rbHeatKnown.Content = Xlator.XI("24a169e5-0e74-4410-a0ce-b507ca20fa9a", "Kända");
		this.rbHeatNotUsed.Content = Xlator.XI("219c40fe-2ff2-4476-b24b-6497b60850e9", "Ej använda");
		this.buHeatEdit.Content = Xlator.XI("03846c55-49b7-44aa-b28f-683c2d3c3798", "Redigera...");

		// Strength reduction and mechanics have no Known option, so they have no edit button and
		// no parameter text.
		this.gbhdFccRed.Text = Xlator.XI("9eadd78e-fd13-4cc4-8fde-7fcd1067317d", "Parametrar för reduktion av hållfasthet");
		this.rbFccRedCalc.Content = Xlator.XI("3caa2bff-7f09-44d6-8690-148a83d154f7", "Beräkna");
		this.rbFccRedNotUsed.Content = Xlator.XI("2f1a6d48-8c06-44dc-97e8-e3c90b18f8b7", "Ej använda");

		this.gbhdMech.Text = Xlator.XI("ebed6bcf-c1c7-4807-a0f2-0718dad2c4e0", "Mekaniska parametrar");
		this.rbMechCalc.Content = Xlator.XI("b1ffd5c6-8698-4369-982c-082db2392194", "Beräkna");
		this.rbMechNotUsed.Content = Xlator.XI("47b63adc-37b1-4a77-bb76-43577ef873ad", "Ej använda");

		// These group captions belong to the list editors whose group boxes the Enable methods
		// switch on and off.
		this.gbhdWaterBaths.Text = Xlator.XI("cc52431e-1a54-45f9-9aab-8503e7c48430", "Vattenbad för mognad och hållfasthet");
		this.txWaterBathName.Text = Xlator.XI("043d2c2d-56d7-47ba-a670-3bd883507504", "Namn");
		this.txWaterBathTemp.Text = Xlator.XI("f06c7828-0b99-470f-9277-5c72a06768b9", "Måltemperatur (°C)");
		this.buWaterBathAdd.Content = Xlator.XI("22b7fdcd-a542-441d-83bd-99f5d846c584", "Nytt");
		this.buWaterBathChange.Content = Xlator.XI("d538d6be-3cb8-457e-bfb1-9604da76e722", "Ändra");
		this.buWaterBathDelete.Content = Xlator.XI("a401cbe5-9bad-42d2-852f-2a5e6378ec0d", "Ta bort");

		this.gbhdSemiAds.Text = Xlator.XI("e7f34efa-2b55-49bc-af4d-7654fabd7e4b", "Semiadiabattester för värme");
		this.txSemiAdName.Text = Xlator.XI("aa5f82b6-81ef-4929-9e9a-58dd1ee6c773", "Namn");
		this.buSemiAdAdd.Content = Xlator.XI("b69ab1fd-dbc1-40ca-9ce8-9755dfa7aeb3", "Nytt");
		this.buSemiAdChange.Content = Xlator.XI("72a5a7c1-0885-4f8a-b71a-f2be73d04dd9", "Ändra");
		this.buSemiAdDelete.Content = Xlator.XI("27fcd7eb-65a8-45c4-95aa-6cfa72cef51e", "Ta bort");

		this.gbhdCreepAges.Text = Xlator.XI("ce65c517-51aa-4182-a1c4-bda50a748c0b", "Åldrar för krypning");
		this.txCreepAgeName.Text = Xlator.XI("84f3074d-5759-4842-a017-955a5930819e", "Namn");
		this.txCreepAgeAge.Text = Xlator.XI("4cd4f22f-2730-49e0-99b0-f076d239b8ce", "Ålder (d)");
		this.txCreepAgeLoadedCount.Text = Xlator.XI("d9b20280-ae7d-4d86-a3c1-53f7efb094c4", "Antal belastade kroppar");
		this.chbCreepAgeUseCommonUnloaded.Content = Xlator.XI("3baa9f8c-5134-46cf-9558-2f05b7a5d35e", "Gemensamma obelastade kroppar");
		this.txCreepAgeUnloadedCount.Text = Xlator.XI("5bcf2cdf-dcef-43da-b4ab-1ed236f577d1", "Antal obelastade kroppar");
		this.buCreepAgeAdd.Content = Xlator.XI("88a45cb3-1eea-44ac-ac0f-43c162d51553", "Nytt");
		this.buCreepAgeChange.Content = Xlator.XI("1147aab6-e5cd-4136-9b79-83695aacdc02", "Ändra");
		this.buCreepAgeDelete.Content = Xlator.XI("35b78e09-74ed-45ab-86b6-e1b5c4c2bfc7", "Ta bort");

		this.gbhdFreeMovement.Text = Xlator.XI("02e1061d-dbd0-4451-88d1-a98e81a150f7", "Frirörelse");
		this.txFMAutogenTempCount.Text = Xlator.XI("cba4c9d3-8d10-4f37-9a55-e90d74ce1c0f", "Antal kroppar med styrd temperatur");
		this.txFMAutogenCount.Text = Xlator.XI("c7b6b0c0-ed3d-4916-b22e-86c52ab89e5a", "Antal Kroppar i rumstemperatur");

		// Only the captions are set here; the click behaviour comes from the handlers further
		// down.
		this.buSaveAsDef.Content = Xlator.XI("a7af6a6e-7884-467b-8fa4-2717eddc810d", "Spara som standard");
		this.buOK.Content = Xlator.XI("2cf9546f-e302-438a-9f45-81d856250e35", "Ok");
		this.buCancel.Content = Xlator.XI("ad08eea2-2166-4116-82ef-5bfd0a889d9e", "Avbryt");
	}

	/************************************************************/
	// EventHandlers

	private void Window_Loaded(object sender, RoutedEventArgs e)
	{
		// A copy is edited instead of CMStruct itself, so the caller's object changes only when OK
		// succeeds. Nothing else in this class writes CMStruct.
		if (CMStruct != null)
			TmpCMStruct = new ConcreteMixMechStruct(CMStruct);
		else
		{
			// With no CMStruct, the copy is built from ConcreteMixStruct.DefMix. OK then returns
			// this new object through CMStruct.
			TmpCMStruct = new ConcreteMixMechStruct(
				ConcreteMixStruct.DefMix);
		}

		// Each list box is refilled from its list in order, which sets up the index match that
		// every add, change, delete and selection handler relies on.
		this.lbxWaterBaths.Items.Clear();
		foreach (WaterBathDef wb in TmpCMStruct.ListWaterBathDefs)
			this.lbxWaterBaths.Items.Add(wb.ToString());
		// The entry fields start empty, so nothing is filled in until a list item is selected.
		this.tbxWaterBathName.Text = "";
		this.tbxWaterBathTemp.Text = "";

		this.lbxSemiAds.Items.Clear();
		foreach (SemiAdDef sa in TmpCMStruct.ListSemiAdDefs)
			this.lbxSemiAds.Items.Add(sa.ToString());
		this.tbxSemiAdName.Text = "";

		this.lbxCreepAges.Items.Clear();
		foreach (CreepAgeDef ca in TmpCMStruct.ListCreepAgeDefs)
			this.lbxCreepAges.Items.Add(ca.ToString());
		this.tbxCreepAgeName.Text = "";
		this.tbxCreepAgeAge.Text = "";
		this.tbxCreepAgeLoadedCount.Text = "";
		this.tbxCreepAgeUnloadedCount.Text = "";
		this.chbCreepAgeUseCommonUnloaded.IsChecked = false;

		// The two free-movement counts are shown as plain integers. ValidateResults reads them
		// back and stores them only on OK or Save as default.
		this.tbxFMAutogenTempCount.Text = string.Format("{0}",
			TmpCMStruct.FMDef.AutogenDefTempSamples);
		this.tbxFMAutogenCount.Text = string.Format("{0}",
			TmpCMStruct.FMDef.AutogenDefSamples);

		// InitMaturity, InitRefFcc and InitHeat also run their Enable methods. InitFccRed and
		// InitMech set no enabled state, so the closing Enable calls make sure every group box
		// matches the loaded choices.
		InitMaturity();
		InitRefFcc();
		InitHeat();
		InitFccRed();
		InitMech();
		EnableWaterBath();
		EnableSemiAd();
		EnableMech();
	}

	/************************************************************/
	//! Initierar val för mognad.

	private void InitMaturity()
	{
		// A value with no matching case leaves both buttons unchecked. For example, UTNotUsed here
		// checks neither button.
		switch (TmpCMStruct.UsedMaturity)
		{
		case ConcreteMixStruct.UsedType.UTCalc:
			this.rbMaturityCalc.IsChecked = true;
			break;
		case ConcreteMixStruct.UsedType.UTKnown:
			this.rbMaturityKnown.IsChecked = true;
			break;
		}
		// Runs even when no case matched, so the parameter text and edit button always follow the
		// stored value.
		EnableMaturity();
	}

	/************************************************************/
	//! Enablar/disablar mognad.

	private void EnableMaturity()
	{
		// The summary text and edit button are live only for UTKnown. For Calc, the text is
		// blanked so no stale summary stays on screen.
		if (TmpCMStruct.UsedMaturity == ConcreteMixStruct.UsedType.UTKnown)
		{
			this.txMaturityParams.Text = TmpCMStruct.MaturityParams.ToString();
			this.txMaturityParams.IsEnabled = true;
			this.buMaturityEdit.IsEnabled = true;
		}
		else
		{
			this.txMaturityParams.Text = "";
			this.txMaturityParams.IsEnabled = false;
			this.buMaturityEdit.IsEnabled = false;
		}
		// The maturity choice is one of the three inputs to the water bath group, so that group is
		// re-evaluated after every maturity change.
		EnableWaterBath();
	}

	/************************************************************/
	//! Initierar val för referenshållfasthet.

	private void InitRefFcc()
	{
		// This switch covers all three UsedType values seen in this class, and each maps to one of
		// the three buttons.
		switch (TmpCMStruct.UsedRefFcc)
		{
		case ConcreteMixStruct.UsedType.UTCalc:
			this.rbRefFccCalc.IsChecked = true;
			break;
		case ConcreteMixStruct.UsedType.UTKnown:
			this.rbRefFccKnown.IsChecked = true;
			break;
		case ConcreteMixStruct.UsedType.UTNotUsed:
			this.rbRefFccNotUsed.IsChecked = true;
			break;
		}
		// Runs after the buttons are set, so the summary text and edit button match the loaded
		// value.
		EnableRefFcc();
	}

	/************************************************************/
	//! Enablar/disablar referenshållfasthet.

	private void EnableRefFcc()
	{
		// Follows the same pattern as EnableMaturity: the RefFccParams summary is shown and
		// editable only for UTKnown.
		if (TmpCMStruct.UsedRefFcc == ConcreteMixStruct.UsedType.UTKnown)
		{
			this.txRefFccParams.Text = TmpCMStruct.RefFccParams.ToString();
			this.txRefFccParams.IsEnabled = true;
			this.buRefFccEdit.IsEnabled = true;
		}
		else
		{
			this.txRefFccParams.Text = "";
			this.txRefFccParams.IsEnabled = false;
			this.buRefFccEdit.IsEnabled = false;
		}
		// The reference strength choice also feeds EnableWaterBath, so the water bath group is
		// rechecked here.
		EnableWaterBath();
	}

	/************************************************************/
	//! Initierar för värme.

	private void InitHeat()
	{
		// Sets the heat button that matches the loaded UsedHeat value.
		switch (TmpCMStruct.UsedHeat)
		{
		case ConcreteMixStruct.UsedType.UTCalc:
			this.rbHeatCalc.IsChecked = true;
			break;
		case ConcreteMixStruct.UsedType.UTKnown:
			this.rbHeatKnown.IsChecked = true;
			break;
		case ConcreteMixStruct.UsedType.UTNotUsed:
			this.rbHeatNotUsed.IsChecked = true;
			break;
		}
		// Runs after the buttons are set, so the heat summary and edit button match the loaded
		// value.
		EnableHeat();
	}

	/************************************************************/
	//! Enablar/disablar värme.

	private void EnableHeat()
	{
		// Shows and enables HeatParams only for UTKnown. The other two choices blank the text and
		// disable the button.
		if (TmpCMStruct.UsedHeat == ConcreteMixStruct.UsedType.UTKnown)
		{
			this.txHeatParams.Text = TmpCMStruct.HeatParams.ToString();
			this.txHeatParams.IsEnabled = true;
			this.buHeatEdit.IsEnabled = true;
		}
		else
		{
			this.txHeatParams.Text = "";
			this.txHeatParams.IsEnabled = false;
			this.buHeatEdit.IsEnabled = false;
		}
		// Heat is the only input to the semi-adiabatic group, so that group follows every heat
		// change.
		EnableSemiAd();
	}

	/************************************************************/
	//! Initierar för hållfasthetsreduktion.

	private void InitFccRed()
	{
		// Only UTCalc and UTNotUsed have buttons. Any other value leaves both unchecked.
		switch (TmpCMStruct.UsedFccRed)
		{
		case ConcreteMixStruct.UsedType.UTCalc:
			this.rbFccRedCalc.IsChecked = true;
			break;
		case ConcreteMixStruct.UsedType.UTNotUsed:
			this.rbFccRedNotUsed.IsChecked = true;
			break;
		}
	}

	/************************************************************/
	//! Initierar för mekanik.

	private void InitMech()
	{
		// Sets the mechanics button the same way. Enabling the creep and free-movement groups is
		// left to EnableMech.
		switch (TmpCMStruct.UsedMech)
		{
		case ConcreteMixStruct.UsedType.UTCalc:
			this.rbMechCalc.IsChecked = true;
			break;
		case ConcreteMixStruct.UsedType.UTNotUsed:
			this.rbMechNotUsed.IsChecked = true;
			break;
		}
	}

	/************************************************************/
	//! Enablar/disablar vattenbad.

	private void EnableWaterBath()
	{
		// Water baths are needed when any of maturity, reference strength or strength reduction is
		// calculated. For example, Known, NotUsed and Calc still enable the group, because
		// strength reduction is Calc. Known, Known and NotUsed disable it.
		this.gbWaterBaths.IsEnabled =
			TmpCMStruct.UsedMaturity == ConcreteMixStruct.UsedType.UTCalc ||
			TmpCMStruct.UsedRefFcc == ConcreteMixStruct.UsedType.UTCalc ||
			TmpCMStruct.UsedFccRed == ConcreteMixStruct.UsedType.UTCalc;
	}

	/************************************************************/
	/// <summary>Enablar/disablar semiadiabatiska lagningar.</summary>

	private void EnableSemiAd()
	{
		// Semi-adiabatic tests are editable only when heat is calculated. Known or NotUsed
		// disables the group.
		this.gbSemiAds.IsEnabled = TmpCMStruct.UsedHeat == ConcreteMixStruct.UsedType.UTCalc;
	}
 
	/************************************************************/
	/// <summary>Enablar/disablar mekanik.</summary>

	private void EnableMech()
	{
		// One chained assignment gives both the creep ages group and the free-movement group the
		// same enabled state.
		this.gbCreepAges.IsEnabled = this.gbFreeMovement.IsEnabled =
			TmpCMStruct.UsedMech == ConcreteMixStruct.UsedType.UTCalc;
	}
 
 	 /************************************************************/
	//! Kontrollerar gjorda val.

	private bool ValidateResults()
	{
		// Om vi ska använda och beräkna reduktion av hållfasthet,
		// krävs hållfasthetsparametrar.
		if (TmpCMStruct.UsedFccRed ==
			ConcreteMixStruct.UsedType.UTCalc &&
			TmpCMStruct.UsedRefFcc ==
			ConcreteMixStruct.UsedType.UTNotUsed)
		{
			// This blocks the one combination rejected across groups: strength reduction UTCalc
			// with reference strength UTNotUsed. The user has to change one of the two choices
			// before continuing.
			MessageBox.Show(
				Xlator.XI("fe5cef31-ac9a-4470-bd20-855ced0b4441", "Kan inte beräkna reduktion av hållfasthet utan hållfasthetsparametrar."),
				Xlator.XI("7c03b0c1-c0fb-4e48-811a-b2ac6f3f445d", "Fel"),
				MessageBoxButton.OK,
				MessageBoxImage.Hand);
			return false;
		}

		// Antal orörda prov.
		int ats = 1;
		// Both counts start at 1 and are passed by ref. After a failed parse the value does not
		// matter, because the method returns first.
		int a = 1;
		// Text that does not parse, or parses to less than 1, is rejected. For example, "0" fails
		// and "3" passes.
		if (!VariableHandler.Parse(this.tbxFMAutogenTempCount.Text, ref ats) ||
			ats < 1)
		{
			MessageBox.Show(Xlator.XI("829361d8-767b-43e9-9600-592627357249", "Ogiltigt antal temperaturstyrda kroppar för frirörelse."));
			return false;
		}
		if (!VariableHandler.Parse(this.tbxFMAutogenCount.Text, ref a) ||
			a < 1)
		{
			MessageBox.Show(Xlator.XI("a889107c-4a85-4532-bdf8-6739b7984dee", "Ogiltigt antal rumstempererade kroppar för frirörelse."));
			return false;
		}
		// Both counts are written only after both have passed. A failure on the second one
		// therefore leaves FMDef completely unchanged.
		TmpCMStruct.FMDef.AutogenDefSamples = a;
		TmpCMStruct.FMDef.AutogenDefTempSamples = ats;

		// A true result also means FMDef now holds the counts from the text boxes, which both
		// callers rely on before they use TmpCMStruct.
		return true;
	}

	/********************************************************************/
	//! Sparar gjorda val som standard.

	private void buSaveAsDef_Click(object sender, RoutedEventArgs e)
	{
		// Validation also stores the free-movement counts in TmpCMStruct, so the saved default
		// includes them.
		if (!ValidateResults())
			return;
		// The default is set to a copy, so later edits in this dialog do not change the in-memory
		// default.
		ConcreteMixMechStruct.DefMixMech = new ConcreteMixMechStruct(TmpCMStruct);
		// When Save returns false, an error box appears, but DefMixMech already holds the new copy
		// for the rest of the session.
		if (!MtrlCalcMechSettings.Save())
			{
				// A failed save only shows this message, and the dialog stays open with its edits.
				MessageBox.Show(
					Xlator.XI("1bbedc51-7e06-45c0-b5ef-d4003b94c714", "Kan inte spara som standard."),
					Xlator.XI("d27ef655-2e54-4bc9-9ea2-113a5b1f0e6c", "Fel"),
					MessageBoxButton.OK,
					MessageBoxImage.Hand);
			}
	}

	/************************************************************/
	// buOK kontrollerar och avslutar med DialogResult = true.

	private void buOK_Click(object sender, RoutedEventArgs e)
	{
		// Failed validation has already shown its own message, so this only stops here without
		// setting DialogResult.
		if (!ValidateResults())
		{
			e.Handled = true;   // Undertrycker att dialogen stängs.
			return;
		}

		// Uppdatera det som ska uppdateras.
		if (CMStruct != null) 
			// Om det skickades med någon CMStruct så stoppa tillbaks
			// de uppdaterade värdena i den.
			this.CMStruct.SetTo(TmpCMStruct);
		else        // Om inte, returnera den nyskapade.
			this.CMStruct = TmpCMStruct;

		// Klart.
		DialogResult = true;
		// CMStruct has been updated or assigned above, so the caller can read it as soon as
		// ShowDialog returns true.
		Close();
	}

	/************************************************************/
	//! Hanterar redigering av mognadsparametrar.

	private void buMaturityEdit_Click(object sender, RoutedEventArgs e)
	{
		// The child dialog is owned by this window, so it opens modally over it.
		DlgMatParam DMP = new DlgMatParam();
		DMP.Owner = this;
		// The current MaturityParams object is handed to the child dialog as its starting Param.
		DMP.Param = TmpCMStruct.MaturityParams;
		// ShowDialog returns a nullable bool, so only an explicit true counts as accepted. Cancel
		// or close leaves the parameters as they were.
		if (DMP.ShowDialog() == true)
		{
			// SetTo copies the result into the existing MaturityParams object instead of replacing
			// the reference, and EnableMaturity then shows the new summary.
			TmpCMStruct.MaturityParams.SetTo(DMP.Param);
			EnableMaturity();
		}
	}

	/************************************************************/
	//! Beräkna ska användas för mognad.

	private void rbMaturityCalc_Click(object sender, RoutedEventArgs e)
	{
		// Acts only when the button ends up checked, and IsChecked is a nullable bool, so it is
		// compared with true.
		if (this.rbMaturityCalc.IsChecked == true)
		{
			// Storing Calc disables the maturity edit button and may enable the water bath group.
			this.TmpCMStruct.UsedMaturity = ConcreteMixMechStruct.UsedType.UTCalc;
			EnableMaturity();
		}
	}

	/************************************************************/
	//! Kända ska användas för mognad.

	private void rbMaturityKnown_Click(object sender, RoutedEventArgs e)
	{
		// Choosing Known enables the edit button and shows the stored MaturityParams summary.
		if (this.rbMaturityKnown.IsChecked == true)
		{
			this.TmpCMStruct.UsedMaturity = ConcreteMixMechStruct.UsedType.UTKnown;
			EnableMaturity();
		}
	}

	/************************************************************/
	//! Beräkna ska användas för referenshållfasthet.

	private void rbRefFccCalc_Click(object sender, RoutedEventArgs e)
	{
		// Each reference strength button writes its own UsedType and then refreshes through
		// EnableRefFcc.
		if (this.rbRefFccCalc.IsChecked == true)
		{
			this.TmpCMStruct.UsedRefFcc = ConcreteMixMechStruct.UsedType.UTCalc;
			EnableRefFcc();
		}
	}

	/************************************************************/
	//! Kända ska användas för referenshållfasthet.

	private void rbRefFccKnown_Click(object sender, RoutedEventArgs e)
	{
		// Known shows the RefFccParams summary and enables its edit button.
		if (this.rbRefFccKnown.IsChecked == true)
		{
			this.TmpCMStruct.UsedRefFcc = ConcreteMixMechStruct.UsedType.UTKnown;
			EnableRefFcc();
		}
	}

	/************************************************************/
	//! Ej ska användas för referenshållfasthet.

	private void rbRefFccNotUsed_Click(object sender, RoutedEventArgs e)
	{
		// NotUsed also matters to ValidateResults, which rejects it while strength reduction is
		// Calc.
		if (this.rbRefFccNotUsed.IsChecked == true)
		{
			this.TmpCMStruct.UsedRefFcc = ConcreteMixMechStruct.UsedType.UTNotUsed;
			EnableRefFcc();
		}
	}

	/************************************************************/
	//! Hanterar redigering av refHfasthetsparametrar.

	private void buRefFccEdit_Click(object sender, RoutedEventArgs e)
	{
		// Works the same way as the maturity editor, but for RefFccParams through DlgFccParam.
		DlgFccParam DFP = new DlgFccParam();
		DFP.Owner = this;
		DFP.Param = TmpCMStruct.RefFccParams;
		if (DFP.ShowDialog() == true)
		{
			// The accepted values are copied into the existing RefFccParams object, and the
			// summary text is refreshed.
			TmpCMStruct.RefFccParams.SetTo(DFP.Param);
			EnableRefFcc();
		}
	}

	/************************************************************/
	//! Beräkna ska användas för Värme.

	private void rbHeatCalc_Click(object sender, RoutedEventArgs e)
	{
		// Heat choices go through EnableHeat, which also decides whether the semi-adiabatic group
		// is enabled.
		if (this.rbHeatCalc.IsChecked == true)
		{
			this.TmpCMStruct.UsedHeat = ConcreteMixMechStruct.UsedType.UTCalc;
			EnableHeat();
		}
	}

	/************************************************************/
	//! Kända ska användas för Värme.

	private void rbHeatKnown_Click(object sender, RoutedEventArgs e)
	{
		// Known shows the HeatParams summary and enables its edit button.
		if (this.rbHeatKnown.IsChecked == true)
		{
			this.TmpCMStruct.UsedHeat = ConcreteMixMechStruct.UsedType.UTKnown;
			EnableHeat();
		}
	}

	/************************************************************/
	//! Ej ska användas för Värme.

	private void rbHeatNotUsed_Click(object sender, RoutedEventArgs e)
	{
		// NotUsed blanks the heat summary and disables the semi-adiabatic group.
		if (this.rbHeatNotUsed.IsChecked == true)
		{
			this.TmpCMStruct.UsedHeat = ConcreteMixMechStruct.UsedType.UTNotUsed;
			EnableHeat();
		}
	}

	/************************************************************/
	//! Hanterar redigering av Värmeparametrar.

	private void buHeatEdit_Click(object sender, RoutedEventArgs e)
	{
		// Works the same way as the other parameter editors, but for HeatParams through
		// DlgHeatParam.
		DlgHeatParam DHP = new DlgHeatParam();
		DHP.Owner = this;
		DHP.Param = TmpCMStruct.HeatParams;
		if (DHP.ShowDialog() == true)
		{
			// The accepted values are copied into the existing HeatParams object, and the summary
			// text is refreshed.
			TmpCMStruct.HeatParams.SetTo(DHP.Param);
			EnableHeat();
		}
	}
	/************************************************************/
	//! Beräkna ska användas för reduktion av hållfasthet.

	private void rbFccRedCalc_Click(object sender, RoutedEventArgs e)
	{
		// Strength reduction has no parameter text, so only the water bath group needs refreshing.
		if (this.rbFccRedCalc.IsChecked == true)
		{
			this.TmpCMStruct.UsedFccRed = ConcreteMixMechStruct.UsedType.UTCalc;
			EnableWaterBath();
		}
	}

	/************************************************************/
	//! Ej ska användas för reduktion av hållfasthet.

	private void rbFccRedNotUsed_Click(object sender, RoutedEventArgs e)
	{
		// With NotUsed, the water bath group stays enabled only if maturity or reference strength
		// is still Calc.
		if (this.rbFccRedNotUsed.IsChecked == true)
		{
			this.TmpCMStruct.UsedFccRed = ConcreteMixMechStruct.UsedType.UTNotUsed;
			EnableWaterBath();
		}
	}

	/************************************************************/
	//! Beräkna ska användas för mekaniska parametrar.

	private void rbMechCalc_Click(object sender, RoutedEventArgs e)
	{
		// Mechanics controls the creep ages and free-movement groups together through EnableMech.
		if (this.rbMechCalc.IsChecked == true)
		{
			this.TmpCMStruct.UsedMech = ConcreteMixMechStruct.UsedType.UTCalc;
			EnableMech();
		}
	}

	/************************************************************/
	//! Ej ska användas för mekaniska parametrar.

	private void rbMechNotUsed_Click(object sender, RoutedEventArgs e)
	{
		// NotUsed disables both the creep ages group and the free-movement group.
		if (this.rbMechNotUsed.IsChecked == true)
		{
			this.TmpCMStruct.UsedMech = ConcreteMixMechStruct.UsedType.UTNotUsed;
			EnableMech();
		}
	}

	/************************************************************/
	//! Hanterar lägga till en ny definition av vattenbad.

	private void buWaterBathAdd_Click(object sender, RoutedEventArgs e)
	{
		// Kontrollera indata.
		string name = this.tbxWaterBathName.Text.Trim();
		// The name is trimmed first, so text made only of spaces counts as empty.
		if (string.IsNullOrEmpty(name))
		{
			MessageBox.Show(Xlator.XI("d70c6550-ea12-4063-8b28-8f352be874b6", "Ogiltigt namn för vattenbad."));
			return;
		}
		double temp = 0;
		// The temperature gets no range check here; any text that parses is accepted.
		if (!VariableHandler.Parse(this.tbxWaterBathTemp.Text, ref temp))
		{
			MessageBox.Show(Xlator.XI("53ceb35f-75a3-4ced-9039-54cef2eb0dfd", "Ogiltig måltemperatur för vattenbad."));
			return;
		}

		WaterBathDef newdef = new WaterBathDef(name, temp);
		// A duplicate needs both an equal name (case-sensitive string Equals) and an exactly equal
		// TargetTemp. For example, "A" at 20 and "A" at 35 can both exist.
		if (TmpCMStruct.ListWaterBathDefs.Find(d => d.Name.Equals(newdef.Name) && d.TargetTemp == newdef.TargetTemp) != null)
		{
			MessageBox.Show(Xlator.XI("8002f178-9627-4a24-917c-f56839ee1771", "Vattenbadet finns redan."));
			return;
		}

		// Implementera ny def.
		this.TmpCMStruct.ListWaterBathDefs.Add(newdef);
		// The new item is appended to both the list and the list box, so their indexes stay
		// matched.
		this.lbxWaterBaths.Items.Add(newdef.ToString());
	}

	/************************************************************/
	//! Hanterar byta definition av vattenbad.

	private void buWaterBathChange_Click(object sender, RoutedEventArgs e)
	{
		// Kontrollera markerat objekt.
		int idx = this.lbxWaterBaths.SelectedIndex;
		// Nothing is selected, so there is nothing to replace.
		if (idx < 0)
			return;

		// Kontrollera indata.
		string name = this.tbxWaterBathName.Text.Trim();
		if (string.IsNullOrEmpty(name))
		{
			MessageBox.Show(Xlator.XI("3ce0c7f7-837d-4034-8a54-ad67e099b437", "Ogiltigt namn för vattenbad."));
			return;
		}
		double temp = 0;
		if (!VariableHandler.Parse(this.tbxWaterBathTemp.Text, ref temp))
		{
			MessageBox.Show(Xlator.XI("a518ad07-09c7-43a6-96f6-7a86e1b930b9", "Ogiltig måltemperatur för vattenbad."));
			return;
		}

		// A fresh WaterBathDef replaces the entry instead of editing the old object in place.
		WaterBathDef newdef = new WaterBathDef(name, temp);
		// This duplicate check runs against the whole list, including the entry at idx.
		if (TmpCMStruct.ListWaterBathDefs.Find(d => d.Name.Equals(newdef.Name) && d.TargetTemp == newdef.TargetTemp) != null)
		{
			MessageBox.Show(Xlator.XI("eba2cb1f-dd66-471e-bb78-4eb55141bed5", "Vattenbadet finns redan."));
			return;
		}

		// Implementera ny def.
		this.TmpCMStruct.ListWaterBathDefs[idx] = newdef;
		// The same index is replaced in the list box, which keeps the two collections matched.
		this.lbxWaterBaths.Items[idx] = newdef.ToString();
	}

	/************************************************************/
	//! Hanterar ta bort definition av vattenbad.

	private void buWaterBathDelete_Click(object sender, RoutedEventArgs e)
	{
		// Kontrollera markerat objekt.
		int idx = this.lbxWaterBaths.SelectedIndex;
		// With no selection the method returns. Otherwise idx is a valid index into both
		// collections.
		if (idx < 0)
			return;

		// Ta bort
		this.TmpCMStruct.ListWaterBathDefs.RemoveAt(idx);
		// The backing list is shortened first. If this removal raises SelectionChanged, both
		// collections already have the same length, and an index of -1 is skipped there.
		this.lbxWaterBaths.Items.RemoveAt(idx);
	}

	/************************************************************/
	//! Hanterar byta markering i lbxWaterBaths.

	private void lbxWaterBaths_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
	{
		int ix = this.lbxWaterBaths.SelectedIndex;
		// Selection can become -1 after a delete or clear, and the guard keeps that from indexing
		// the list.
		if (ix < 0)
			return;
		this.tbxWaterBathName.Text = this.TmpCMStruct.ListWaterBathDefs[ix].Name;
		// F0 shows the temperature with no decimals, so 20.6 appears as "21".
		this.tbxWaterBathTemp.Text = string.Format("{0:F0}", this.TmpCMStruct.ListWaterBathDefs[ix].TargetTemp);
	}

	/************************************************************/
	//! Hanterar byta markering i lbxSemiAds.

	private void lbxSemiAds_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
	{
		int ix = this.lbxSemiAds.SelectedIndex;
		if (ix < 0)
			return;
		// Only the name is copied into the entry field, because a semi-adiabatic test holds
		// nothing else that is edited here.
		this.tbxSemiAdName.Text = this.TmpCMStruct.ListSemiAdDefs[ix].Name;
	}

	/************************************************************/
	//! Hanterar lägga till en ny definition av semiadiabatiskt test.

	private void buSemiAdAdd_Click(object sender, RoutedEventArgs e)
	{
		// Kontrollera indata.
		string name = this.tbxSemiAdName.Text.Trim();
		// As with water baths, a name made only of spaces is rejected after trimming.
		if (string.IsNullOrEmpty(name))
		{
			MessageBox.Show(Xlator.XI("8e796336-7abf-473b-a6c7-16853a55e530", "Ogiltigt namn för semiadiabattestet."));
			return;
		}

		SemiAdDef newdef = new SemiAdDef(name);
		// Here the name alone, compared case-sensitively, decides whether a test is a duplicate.
		if (TmpCMStruct.ListSemiAdDefs.Find(d => d.Name.Equals(newdef.Name)) != null)
		{
			MessageBox.Show(Xlator.XI("4b56092d-b5d5-447f-85ab-6b4a858359d3", "Semiadiabattestet finns redan."));
			return;
		}

		// Implementera ny def.
		this.TmpCMStruct.ListSemiAdDefs.Add(newdef);
		// The new item is appended to both collections, so their indexes stay matched.
		this.lbxSemiAds.Items.Add(newdef.ToString());
	}

	/************************************************************/
	//! Hanterar byta definition av semiadiabatiskt test.

	private void buSemiAdChange_Click(object sender, RoutedEventArgs e)
	{
		// Kontrollera markerat objekt.
		int idx = this.lbxSemiAds.SelectedIndex;
		// Nothing is selected, so there is nothing to change.
		if (idx < 0)
			return;

		// Kontrollera indata.
		string name = this.tbxSemiAdName.Text.Trim();
		if (string.IsNullOrEmpty(name))
		{
			MessageBox.Show(Xlator.XI("d568e629-c417-451b-8c42-3b3dc38d6cc6", "Ogiltigt namn för semiadiabattestet."));
			return;
		}

		SemiAdDef newdef = new SemiAdDef(name);
		// The check runs against every entry, including the one at idx.
		if (TmpCMStruct.ListSemiAdDefs.Find(d => d.Name.Equals(newdef.Name)) != null)
		{
			MessageBox.Show(Xlator.XI("1546d0de-a9ee-47e1-b644-c258246de442", "Semiadiabattestet finns redan."));
			return;
		}

		// Implementera ny def.
		this.TmpCMStruct.ListSemiAdDefs[idx] = newdef;
		// The list and the list box are updated at the same index.
		this.lbxSemiAds.Items[idx] = newdef.ToString();
	}

	/************************************************************/
	//! Hanterar ta bort definition av semiadiabatiskt test.

	private void buSemiAdDelete_Click(object sender, RoutedEventArgs e)
	{
		// Kontrollera markerat objekt.
		int idx = this.lbxSemiAds.SelectedIndex;
		// Nothing is selected, so there is nothing to remove.
		if (idx < 0)
			return;

		// Ta bort
		this.TmpCMStruct.ListSemiAdDefs.RemoveAt(idx);
		// Same order as the water bath delete: the list first, then the list box.
		this.lbxSemiAds.Items.RemoveAt(idx);
	}

	/************************************************************/
	//! Hanterar lägga till en ny definition av krypningsålder.

	private void buCreepAgeAdd_Click(object sender, RoutedEventArgs e)
	{
		// Kontrollera indata.
		string name = this.tbxCreepAgeName.Text.Trim();
		double age = 0;
		int ls = 1;
		int uls = 1;
		// A checkbox's IsChecked is a nullable bool, so an unchecked or indeterminate box gives
		// false.
		bool b = this.chbCreepAgeUseCommonUnloaded.IsChecked == true;
		// The age is parsed as a double with no range check.
		if (!VariableHandler.Parse(this.tbxCreepAgeAge.Text, ref age))
		{
			MessageBox.Show(Xlator.XI("18a31095-508a-4031-ab82-8a22b45105e5", "Ogiltig ålder för krypningsålder."));
			return;
		}
		// At least one loaded body is required. For example, "0" or "x" is rejected.
		if (!VariableHandler.Parse(this.tbxCreepAgeLoadedCount.Text, ref ls) ||
			ls < 1)
		{
			MessageBox.Show(Xlator.XI("a34892ad-4d54-455b-aac8-02719b921db2", "Ogiltigt antal belastade kroppar."));
			return;
		}
		// The unloaded count is parsed and checked only when the box is checked. Otherwise uls
		// stays 1 whatever the text field holds.
		if (b)
		{
			if (!VariableHandler.Parse(this.tbxCreepAgeUnloadedCount.Text, ref uls) ||
				uls < 1)
			{
				MessageBox.Show(Xlator.XI("47300ee4-1d4b-4461-9e73-f6e54e65e3c6", "Ogiltigt antal obelastade kroppar."));
				return;
			}
		}

		// Creep ages get no duplicate check, so equal entries can be added.
		CreepAgeDef newdef = new CreepAgeDef(name, age, ls, uls, b);

		// Implementera ny def.
		this.TmpCMStruct.ListCreepAgeDefs.Add(newdef);
		// The new item is appended to both collections, so their indexes stay matched.
		this.lbxCreepAges.Items.Add(newdef.ToString());
	}

	/************************************************************/
	//! Hanterar byta definition av krypningsålder.

	private void buCreepAgeChange_Click(object sender, RoutedEventArgs e)
	{
		// Kontrollera markerat objekt.
		int idx = this.lbxCreepAges.SelectedIndex;
		// Nothing is selected, so there is nothing to change.
		if (idx < 0)
			return;

		// The parsing steps match buCreepAgeAdd, so the same rules apply to a changed entry.
		string name = this.tbxCreepAgeName.Text.Trim();
		double age = 0;
		int ls = 1;
		int uls = 1;
		bool b = this.chbCreepAgeUseCommonUnloaded.IsChecked == true;
		if (!VariableHandler.Parse(this.tbxCreepAgeAge.Text, ref age))
		{
			MessageBox.Show(Xlator.XI("89cea05e-1010-4fe2-82f9-50c208e2416b", "Ogiltig ålder för krypningsålder."));
			return;
		}
		if (!VariableHandler.Parse(this.tbxCreepAgeLoadedCount.Text, ref ls) ||
			ls < 1)
		{
			MessageBox.Show(Xlator.XI("3639fb2d-b0b6-463a-b447-7802945611fa", "Ogiltigt antal belastade kroppar."));
			return;
		}
		// An unchecked box again leaves uls at its starting value of 1.
		if (b)
		{
			if (!VariableHandler.Parse(this.tbxCreepAgeUnloadedCount.Text, ref uls) ||
				uls < 1)
			{
				MessageBox.Show(Xlator.XI("26a48f7b-361e-408d-af7a-abf9f94c7a90", "Ogiltigt antal obelastade kroppar."));
				return;
			}
		}

		// A new CreepAgeDef replaces the old one at the selected index in both collections.
		CreepAgeDef newdef = new CreepAgeDef(name, age, ls, uls, b);

		// Implementera ny def.
		this.TmpCMStruct.ListCreepAgeDefs[idx] = newdef;
		this.lbxCreepAges.Items[idx] = newdef.ToString();
	}

	/************************************************************/
	//! Hanterar ta bort definition av krypningsålder.

	private void buCreepAgeDelete_Click(object sender, RoutedEventArgs e)
	{
		// Kontrollera markerat objekt.
		int idx = this.lbxCreepAges.SelectedIndex;
		// Nothing is selected, so there is nothing to remove.
		if (idx < 0)
			return;

		// Ta bort
		this.TmpCMStruct.ListCreepAgeDefs.RemoveAt(idx);
		// The list is shortened before the list box, as in the other delete handlers.
		this.lbxCreepAges.Items.RemoveAt(idx);
	}

	/************************************************************/
	//! Hanterar byta markering i lbxCreepAges.

	private void lbxCreepAges_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
	{
		// Kontrollera markerat objekt.
		int idx = this.lbxCreepAges.SelectedIndex;
		// After a removal or clear, the index can be -1, and this guard covers that.
		if (idx < 0)
			return;

		this.tbxCreepAgeName.Text = this.TmpCMStruct.ListCreepAgeDefs[idx].Name;
		// The age is shown with F0, so a stored 7.5 appears as "8".
		this.tbxCreepAgeAge.Text = string.Format("{0:F0}", this.TmpCMStruct.ListCreepAgeDefs[idx].TargetAge);
		this.tbxCreepAgeLoadedCount.Text = string.Format("{0}", this.TmpCMStruct.ListCreepAgeDefs[idx].LoadedSampleCount);
		this.tbxCreepAgeUnloadedCount.Text = string.Format("{0}", this.TmpCMStruct.ListCreepAgeDefs[idx].UnloadedSampleCount);
		// Setting the checkbox here fills in all five creep fields, so Change can be pressed right
		// after selecting to rewrite the entry.
		this.chbCreepAgeUseCommonUnloaded.IsChecked = this.TmpCMStruct.ListCreepAgeDefs[idx].UseCommonUnloaded;
	}
}

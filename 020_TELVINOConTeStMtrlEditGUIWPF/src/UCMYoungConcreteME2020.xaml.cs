/*
 * Edits a young-concrete material of type MYoungConcreteME2020 inside a WPF user control. The
 * constructor sets the labels to translated text or to a variable's name and unit. On the first
 * Loaded event, SetupControls copies the material's values into the inputs, keeps each formatted
 * number in a matching prev field, and builds the read-only sorption and transport matrix tabs.
 * Each validate or click handler writes the accepted value back into Mtrl and sends a name-change
 * or data-change notification through MNSendAll. Dialogs handle heat conductivity, binders,
 * exposure classes and the sorption and transport data.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.Materials;
using TELVINO.ConTeSt.MiscGUIWPF;
using TELVINO.ConTeSt.MaterialGUIWPF;

namespace TELVINO.ConTeSt.MtrlEditGUIWPF
{
	public partial class UCMYoungConcreteME2020 : MtrlUC
	{
		public UCMYoungConcreteME2020()
		{
			// InitializeComponent must run first, because it creates every named element that the
			// following lines assign text to.
			this.InitializeComponent();

			this.txMaterialModel.Text = Xlator.X("Ung betong:");
			this.gbhdClassification.Text = Xlator.X("Klassificering");
			this.tbRecipeType.Text = Xlator.X("Recepttyp");
			this.rbOwn.Content = Xlator.X("Eget");
			this.rbGeneral.Content = Xlator.X("Generellt");
			this.rbFullTested.Content = Xlator.X("Fullprovat");
			this.tbStrengthClass.Text = Xlator.X("Hållfasthetsklass");
			this.tbBindClass.Text = Xlator.X("Bindemedel");
			this.tbVct.Text = Xlator.X("Vct_ekv ≤ (-)");
			this.tbConClass.Text = Xlator.X("Konsistensklass");
			// Labels for physical quantities take NameAndUnit from VariableHandler, so each
			// caption shows the same name and unit that VariableHandler uses to format and parse
			// the value in the matching text box.
			this.tbDmax.Text = VariableHandler.Dmax.NameAndUnit;
			this.tbExpClass.Text = Xlator.X("");
			this.chbValidFrom.Content = Xlator.X("Giltigt fr.o.m.");
			this.chbValidTo.Content = Xlator.X("Giltigt t.o.m.");
			this.chbHistorical.Content = Xlator.X("Historiskt");
			this.chbCO2Ekv.Content = Xlator.X("CO2-ekv (kg/ton)");
			this.tbDescription.Text = Xlator.X("Beskrivning");

			this.gbhdGeneral.Text = Xlator.X("Allmänt");
			this.tbDensity.Text = VariableHandler.Density.NameAndUnit;
			this.tbHeatCap.Text = VariableHandler.HeatCap.NameAndUnit;
			// Only the name is shown here, without a unit. Heat conductivity has no text box and
			// is edited through the buEditHeatCond dialog as a function of another variable.
			this.tbHeatCond.Text = VariableHandler.HeatCond.Name;
			this.buEditHeatCond.Content = Xlator.X("Redigera...");

			this.gbhdHydration.Text = Xlator.X("Hydratation");
			this.tbFactAdj.Text = VariableHandler.FactAdj.NameAndUnit;
			this.tbFactSat.Text = VariableHandler.FactSat.NameAndUnit;
			this.tbKappaSat.Text = VariableHandler.KappaSat.NameAndUnit;
			this.tbKrnc.Text = VariableHandler.Krnc.NameAndUnit;
			this.tbFactSpeed.Text = VariableHandler.FactSpeed.NameAndUnit;
			this.tbKappaSpeed.Text = VariableHandler.KappaSpeed.NameAndUnit;
			this.tbFactStart.Text = VariableHandler.FactStart.NameAndUnit;
			this.tbTauStart.Text = VariableHandler.TauStart.NameAndUnit;
			this.tbAlfaMax.Text = VariableHandler.AlfaMax.NameAndUnit;
			this.tbTimeALfaStop.Text = VariableHandler.TimeStopAlfa.NameAndUnit;

			this.gbhdChemicallyBoundedWater.Text = Xlator.X("Kemiskt bundet vatten");
			this.tbWnMax.Text = VariableHandler.Wn.NameAndUnit;

			this.gbhdMaturity.Text = Xlator.X("Mognad");
			this.tbThetaRef.Text = VariableHandler.ThetaRef.NameAndUnit;
			this.tbKappa3.Text = VariableHandler.Kappa3.NameAndUnit;

			this.gbhdHeat.Text = Xlator.X("Värme");
			this.tbQMax.Text = VariableHandler.QMax.NameAndUnit;
			this.tbKappaQ.Text = VariableHandler.KappaQ.NameAndUnit;
			this.tbQnMax.Text = VariableHandler.QnMax.NameAndUnit;
			this.tbKappaQn.Text = VariableHandler.KappaQn.NameAndUnit;

			this.gbhdStrength.Text = Xlator.X("Hållfasthet");
			this.tbFactFcc.Text = VariableHandler.FactFcc.NameAndUnit;
			this.tbKappaFcc.Text = VariableHandler.KappaFcc.NameAndUnit;
			this.tbFactFccn.Text = VariableHandler.FactFccn.NameAndUnit;
			this.tbKappaFccn.Text = VariableHandler.KappaFccn.NameAndUnit;
			this.tbFcc28DFactor.Text = VariableHandler.Fcc28DFactor.NameAndUnit;
			this.tbFcc28DFactorn.Text = VariableHandler.Fcc28DFactorn.NameAndUnit;

			// The sorption and transport panels use the same pair of variables for their count and
			// curvature captions, so both panels show identical labels.
			this.tbSPCount.Text = VariableHandler.SorpTranspMatrixSize.NameAndUnit;
			this.tbSPCurvature.Text = VariableHandler.MeniscusCurvature.NameAndUnit;
			this.tbTPCount.Text = VariableHandler.SorpTranspMatrixSize.NameAndUnit;
			this.tbTPCurvature.Text = VariableHandler.MeniscusCurvature.NameAndUnit;
		}

		/// <summary>
		/// The material being edited. It must be set before the control's first Loaded event.
		/// Nearly every handler dereferences it without a null check, and only the two selection
		/// handlers and the setup methods tolerate null.
		/// </summary>
		public MYoungConcreteME2020 Mtrl { get; set; }

		/// <summary>
		/// Becomes true after the first Loaded event, so later Loaded events never reload the
		/// inputs from Mtrl.
		/// </summary>
		private bool firstExecuted = false;

		/// <summary>
		/// WPF can raise Loaded more than once, for example when the control is removed from and
		/// re-added to the visual tree. The flag stops that from overwriting text the user has
		/// typed. The flag is set even when Mtrl was still null and SetupControls returned early,
		/// so a material assigned after the first load is never shown.
		/// </summary>
		private void UCLoaded(object sender, RoutedEventArgs e)
		{
			if (!this.firstExecuted)
			{
				SetupControls();
				firstExecuted = true;
			}
		}

		/// <summary>
		/// Each prev field holds the formatted text last written for one numeric or date input.
		/// SetupControls seeds it, and the matching validate handler passes it by ref to
		/// ProcessAndValidateInput together with the text box, getter, setter and VariableHandler
		/// entry.
		/// </summary>
		private string prevVct; private string prevDmax;
		private string prevValidFrom; private string prevValidTo; private string prevCO2;
		private string prevDensity; private string prevHeatCap;
		private string prevThetaRef; private string prevKappa3;
		private string prevFactAdj; private string prevFactSat; private string prevKappaSat; private string prevKrnc;
		private string prevFactSpeed; private string prevKappaSpeed;
		private string prevFactStart; private string prevTauStart;
		private string prevAlfaMax; private string prevTimeStopAlfa;
		private string prevWnMax;
		private string prevQMax; private string prevKappaQ; private string prevQnMax; private string prevKappaQn;
		private string prevFactFcc; private string prevKappaFcc; private string prevFactFccn; private string prevKappaFccn;
		private string prevFcc28DFactor; private string prevFcc28DFactorn;
		private string prevEpsilon;

		/// <summary>
		/// Copies every editable value of Mtrl into its control, then calls SetupSorption and
		/// SetupTransport and finally EnableControls, which depends on the flags loaded here. It
		/// returns with the controls untouched when no material is assigned.
		/// </summary>
		private void SetupControls()
		{
			if (this.Mtrl == null)
			{
				return;
			}
			this.tbxName.Text = this.Mtrl.ProductName;
			// The three radio buttons are each set by comparing RecipeTypeWannaBe with one enum
			// member. Exactly one is checked when the value is Own, General or FullyTested.
			this.rbOwn.IsChecked = (this.Mtrl.RecipeTypeWannaBe == MAbsYoungConcrete.MConcreteRecipeTypeEnum.Own);
			this.rbGeneral.IsChecked = (this.Mtrl.RecipeTypeWannaBe == MAbsYoungConcrete.MConcreteRecipeTypeEnum.General);
			this.rbFullTested.IsChecked = (this.Mtrl.RecipeTypeWannaBe == MAbsYoungConcrete.MConcreteRecipeTypeEnum.FullyTested);
			this.buBindClass.Content = this.Mtrl.Binder.ToString();
			// ItemsSource is assigned before SelectedItem so the material's class is present in
			// the list when it is selected. Selecting it raises SelectionChanged, but that handler
			// returns early because the value already equals Mtrl.StrengthClass, so no
			// notification is sent during setup.
			this.cbStrengthClass.ItemsSource = MStrengthClassCol.List;
			this.cbStrengthClass.SelectedItem = this.Mtrl.StrengthClass;
			// The assignment expression stores the same formatted string in prevVct and in the
			// text box, so the baseline matches exactly what the user sees.
			this.tbxVct.Text = (prevVct = VariableHandler.Vct.Format(this.Mtrl.Vct));
			this.cbConClass.ItemsSource = MConsistenceClassCol.List;
			this.cbConClass.SelectedItem = this.Mtrl.ConClass;
			this.tbxDmax.Text = (prevDmax = VariableHandler.Dmax.Format(this.Mtrl.Dmax));
			this.buExpClass.Content = this.Mtrl.ExpClass.ToString();
			this.chbValidFrom.IsChecked = this.Mtrl.HasValidFrom;
			// The date is formatted and shown even when HasValidFrom is false. EnableControls then
			// only disables the box, so the stored value survives toggling the checkbox off and
			// on.
			this.tbxValidFrom.Text = (prevValidFrom = VariableHandler.ValidFromDate.Format(this.Mtrl.ValidFrom));
			this.chbValidTo.IsChecked = this.Mtrl.HasValidTo;
			this.tbxValidTo.Text = (prevValidTo = VariableHandler.ValidToDate.Format(this.Mtrl.ValidTo));
			this.chbHistorical.IsChecked = this.Mtrl.IsHistorical;
			this.chbCO2Ekv.IsChecked = this.Mtrl.HasCO2Equ;
			this.tbxCO2Ekv.Text = (prevCO2 = VariableHandler.CO2Equ.Format(this.Mtrl.CO2Equ));
			this.tbxDescription.Text = this.Mtrl.Description;

			this.tbxDensity.Text = (prevDensity = VariableHandler.Density.Format(this.Mtrl.Density));
			this.tbxHeatCap.Text = (prevHeatCap = VariableHandler.HeatCap.Format(this.Mtrl.HeatCapacitivity));
			this.tbxFactAdj.Text = (prevFactAdj = VariableHandler.FactAdj.Format(this.Mtrl.FactAdj));
			this.tbxFactSat.Text = (prevFactSat = VariableHandler.FactSat.Format(this.Mtrl.FactSat));
			this.tbxKappaSat.Text = (prevKappaSat = VariableHandler.KappaSat.Format(this.Mtrl.KappaSat));
			this.tbxKrnc.Text = (prevKrnc = VariableHandler.Krnc.Format(this.Mtrl.Krnc));
			this.tbxFactSpeed.Text = (prevFactSpeed = VariableHandler.FactSpeed.Format(this.Mtrl.FactSpeed));
			this.tbxKappaSpeed.Text = (prevKappaSpeed = VariableHandler.KappaSpeed.Format(this.Mtrl.KappaSpeed));
			this.tbxFactStart.Text = (prevFactStart = VariableHandler.FactStart.Format(this.Mtrl.FactStart));
			this.tbxTauStart.Text = (prevTauStart = VariableHandler.TauStart.Format(this.Mtrl.TauStart));
			this.tbxAlfaMax.Text = (prevAlfaMax = VariableHandler.AlfaMax.Format(this.Mtrl.AlfaMax));
			this.tbxTimeAlfaStop.Text = (prevTimeStopAlfa = VariableHandler.TimeStopAlfa.Format(this.Mtrl.TimeStopAlfa));
			this.tbxThetaRef.Text = (prevThetaRef = VariableHandler.ThetaRef.Format(this.Mtrl.ThetaRef));
			this.tbxKappa3.Text = (prevKappa3 = VariableHandler.Kappa3.Format(this.Mtrl.Kappa3));
			this.tbxWnMax.Text = (prevWnMax = VariableHandler.WnMax.Format(this.Mtrl.WnMax));
			this.tbxQMax.Text = (prevQMax = VariableHandler.QMax.Format(this.Mtrl.QMax));
			this.tbxKappaQ.Text = (prevKappaQ = VariableHandler.KappaQ.Format(this.Mtrl.KappaQ));
			this.tbxQnMax.Text = (prevQnMax = VariableHandler.QnMax.Format(this.Mtrl.QnMax));
			this.tbxKappaQn.Text = (prevKappaQn = VariableHandler.KappaQn.Format(this.Mtrl.KappaQn));
			this.tbxFactFcc.Text = (prevFactFcc = VariableHandler.FactFcc.Format(this.Mtrl.FactFcc));
			this.tbxKappaFcc.Text = (prevKappaFcc = VariableHandler.KappaFcc.Format(this.Mtrl.KappaFcc));
			this.tbxFactFccn.Text = (prevFactFccn = VariableHandler.FactFccn.Format(this.Mtrl.FactFccn));
			this.tbxKappaFccn.Text = (prevKappaFccn = VariableHandler.KappaFccn.Format(this.Mtrl.KappaFccn));
			this.tbxFcc28DFactor.Text = (prevFcc28DFactor = VariableHandler.Fcc28DFactor.Format(this.Mtrl.Fcc28DFactor));
			this.tbxFcc28DFactorn.Text = (prevFcc28DFactorn = VariableHandler.Fcc28DFactorn.Format(this.Mtrl.Fcc28DFactorn));

			// The sorption and transport tabs are rebuilt last, and EnableControls runs after the
			// checkbox flags and text boxes above have been filled.
			SetupSorption();
			SetupTransport();
			EnableControls();
		}

		/// <summary>
		/// Makes the valid-from, valid-to and CO2 boxes editable only while the matching flag on
		/// Mtrl is set. It is called at setup and after each of those three checkboxes changes the
		/// flag.
		/// </summary>
		private void EnableControls()
		{
			this.tbxValidFrom.IsEnabled = this.Mtrl.HasValidFrom;
			this.tbxValidTo.IsEnabled = this.Mtrl.HasValidTo;
			this.tbxCO2Ekv.IsEnabled = this.Mtrl.HasCO2Equ;
		}

		/// <summary>
		/// Public and null-guarded so it can be called on its own. bnSPEdit_Click calls it to
		/// rebuild the display after the sorption data has been replaced.
		/// </summary>
		public void SetupSorption()
		{
			if (this.Mtrl == null)
			{
				return;
			}
			// The matrix size is one less than the number of curvature limits. For example, five
			// limits bound four intervals, so the count box shows 4 and each matrix editor is
			// sized 4.
			this.tbxSPCount.Text = VariableHandler.SorpTranspMatrixSize.Format(this.Mtrl.CurvatureBaseSorption.Length - 1);
			StringBuilder temp = new StringBuilder();
			// The curvatures are joined into one line, each followed by a space. Three limits give
			// "a b c " with a trailing space.
			for (int i = 0; i < this.Mtrl.CurvatureBaseSorption.Length; i++)
			{
				temp.Append(VariableHandler.MeniscusCurvature.Format(this.Mtrl.CurvatureBaseSorption[i]));
				temp.Append(" ");
			}
			this.tbxSPCurvature.Text = temp.ToString();
			// The old tabs are cleared first so that calling this again after an edit does not
			// append duplicates.
			this.tcSPMatrixList.Items.Clear();
			foreach (METimeBasedMatrix m in this.Mtrl.SorptionData)
			{
				// There is one tab per time-based matrix in SorptionData. Each tab hosts a
				// UCMSorpTransMatrix that is given its variable, size and matrix before it is
				// added.
				UCMSorpTransMatrix u = new UCMSorpTransMatrix();
				u.VarMatrix = VariableHandler.SorpMatrixCompPerkgC;
				u.MatrixSize = this.Mtrl.CurvatureBaseSorption.Length - 1;
				u.Matrix = m;
				TabItem i = new TabItem();
				// The header is the translated "t = " prefix followed by the matrix time with its
				// unit.
				i.Header = Xlator.X("t = ") + VariableHandler.EventTimeDoubleD.FormatWithUnit(m.Time);
				i.Content = u;
				this.tcSPMatrixList.Items.Add(i);
				// The child's SetupControls is called after the tab has been added. The child is
				// then disabled, so the tabs only display data, and changes go through
				// bnSPEdit_Click.
				u.SetupControls();
				u.IsEnabled = false;
			}
			// Selects the first tab so a matrix is visible right after every rebuild.
			this.tcSPMatrixList.SelectedIndex = 0;
		}

		/// <summary>
		/// Mirrors SetupSorption for the transport data. It uses CurvatureBaseTransport,
		/// TransportData and the TranspMatrixComp variable in place of the sorption ones.
		/// </summary>
		public void SetupTransport()
		{
			if (this.Mtrl == null)
			{
				return;
			}
			// As for sorption, the count is the number of curvature limits minus one.
			this.tbxTPCount.Text = VariableHandler.SorpTranspMatrixSize.Format(this.Mtrl.CurvatureBaseTransport.Length - 1);
			StringBuilder temp = new StringBuilder();
			for (int i = 0; i < this.Mtrl.CurvatureBaseTransport.Length; i++)
			{
				temp.Append(VariableHandler.MeniscusCurvature.Format(this.Mtrl.CurvatureBaseTransport[i]));
				temp.Append(" ");
			}
			this.tbxTPCurvature.Text = temp.ToString();
			this.tcTPMatrixList.Items.Clear();
			foreach (METimeBasedMatrix m in this.Mtrl.TransportData)
			{
				UCMSorpTransMatrix u = new UCMSorpTransMatrix();
				u.VarMatrix = VariableHandler.TranspMatrixComp;
				u.MatrixSize = this.Mtrl.CurvatureBaseTransport.Length - 1;
				u.Matrix = m;
				TabItem i = new TabItem();
				i.Header = Xlator.X("t = ") + VariableHandler.EventTimeDoubleD.FormatWithUnit(m.Time);
				i.Content = u;
				this.tcTPMatrixList.Items.Add(i);
				u.SetupControls();
				u.IsEnabled = false;
			}
			this.tcTPMatrixList.SelectedIndex = 0;
		}

		#region Event handlers

		/// <summary>
		/// Accepts any non-empty name. Empty or null text is rejected with the translated message,
		/// and the helper's false result marks the event handled. An accepted name sends the
		/// name-change notification rather than the data-change one.
		/// </summary>
		private void tbxName_TELVINOValidate(object sender, RoutedEventArgs e)
		{
			if (!ProcessAndValidateInputString(this.tbxName,
					() => this.Mtrl.ProductName,
					(string x) => this.Mtrl.ProductName = x,
					(string x) => x != null && x.Length > 0,
					Xlator.XI("464db5a3-5ae9-4995-a2ea-ec5a3e9d075e", "Namnet får inte vara tomt"), new MNMtrlNameChange()))
			{
				e.Handled = true;
			}
		}

		/// <summary>
		/// Returns without notifying when the chosen item already equals the material's class,
		/// which is the case for the programmatic selection made in SetupControls. This comparison
		/// calls Equals on StrengthClass itself, so it relies on that value being non-null.
		/// </summary>
		private void cbStrengthClass_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (this.Mtrl == null)
			{
				return;
			}
			if (this.Mtrl.StrengthClass.Equals(this.cbStrengthClass.SelectedItem))
			{
				return;
			}
			// The combo box is filled from MStrengthClassCol.List, so the selected item is cast to
			// MStrengthClass before being stored.
			this.Mtrl.StrengthClass = (MStrengthClass)this.cbStrengthClass.SelectedItem;
			this.MNSendAll(new MNMtrlNameChange());
		}

		private void cbConClass_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (this.Mtrl == null)
			{
				return;
			}
			// object.Equals is used so the comparison still works when ConClass or the selection
			// is null.
			if (object.Equals(this.Mtrl.ConClass, this.cbConClass.SelectedItem))
			{
				return;
			}
			this.Mtrl.ConClass = (MConsistenceClass)this.cbConClass.SelectedItem;
			this.MNSendAll(new MNMtrlNameChange());
		}

		private void tbxVct_TELVINOValidate(object sender, RoutedEventArgs e)
		{
			// The generic parameter is inferred as double from the setter lambda. Vct is grouped
			// with the name-related fields and sends MNMtrlNameChange.
			if (!this.ProcessAndValidateInput(ref this.prevVct, this.tbxVct, () => this.Mtrl.Vct, (double x) => this.Mtrl.Vct = x,
				  VariableHandler.Vct, new MNMtrlNameChange()))
			{
				e.Handled = true;
			}
		}

		private void tbxDmax_TELVINOValidate(object sender, RoutedEventArgs e)
		{
			// Dmax is stored as an int, so the helper is called with int lambdas. Like Vct, it
			// sends the name-change notification.
			if (!this.ProcessAndValidateInput(ref this.prevDmax, this.tbxDmax, () => this.Mtrl.Dmax, (int x) => this.Mtrl.Dmax = x,
				  VariableHandler.Dmax, new MNMtrlNameChange()))
			{
				e.Handled = true;
			}
		}

		private void tbxDensity_TELVINOValidate(object sender, RoutedEventArgs e)
		{
			// This and the following numeric handlers share one pattern: prev text by ref, the
			// text box, a getter and setter on Mtrl, the VariableHandler entry used to format and
			// parse, and a data-change notification. Only the handled flag is set here when the
			// helper returns false.
			if (!this.ProcessAndValidateInput(ref this.prevDensity, this.tbxDensity, () => this.Mtrl.Density, (double x) => this.Mtrl.Density = x,
				  VariableHandler.Density, new MNMtrlDataChange()))
			{
				e.Handled = true;
			}
		}
		private void tbxHeatCap_TELVINOValidate(object sender, RoutedEventArgs e)
		{
			if (!this.ProcessAndValidateInput(ref this.prevHeatCap, this.tbxHeatCap, () => this.Mtrl.HeatCapacitivity, (double x) => this.Mtrl.HeatCapacitivity = x,
				  VariableHandler.HeatCap, new MNMtrlDataChange()))
			{
				e.Handled = true;
			}
		}

		/// <summary>
		/// Hands the material's own HeatConductivity object to the dialog and assigns nothing back
		/// afterwards. On OK the control only sends a data-change notification, and Cancel sends
		/// nothing.
		/// </summary>
		private void buEditHeatCond_Click(object sender, RoutedEventArgs e)
		{
			// VarX and VarY give the dialog the variables for the function's two axes. Owner ties
			// the modal dialog to the window that contains this control.
			DlgEditFuncOfDoubleDouble d = new DlgEditFuncOfDoubleDouble
			{
				Owner = Window.GetWindow(this),
				Title = VariableHandler.HeatCond.Name,
				VarX = VariableHandler.teh,
				VarY = VariableHandler.HeatCond,
				Func = this.Mtrl.HeatConductivity
			};
			d.ShowDialog();
			// DialogResult is a nullable bool, so comparing with true treats both false and null
			// as cancelled.
			if (d.DialogResult == true)
			{
				MNSendAll(new MNMtrlDataChange());
			}
		}

		private void tbxFactAdj_TELVINOValidate(object sender, RoutedEventArgs e)
		{
			if (!this.ProcessAndValidateInput(ref this.prevFactAdj, this.tbxFactAdj, () => this.Mtrl.FactAdj, (double x) => this.Mtrl.FactAdj = x,
				  VariableHandler.FactAdj, new MNMtrlDataChange()))
			{
				e.Handled = true;
			}
		}

		private void tbxFactSat_TELVINOValidate(object sender, RoutedEventArgs e)
		{
			if (!this.ProcessAndValidateInput(ref this.prevFactSat, this.tbxFactSat, () => this.Mtrl.FactSat, (double x) => this.Mtrl.FactSat = x,
				  VariableHandler.FactSat, new MNMtrlDataChange()))
			{
				e.Handled = true;
			}
		}

		private void tbxKappaSat_TELVINOValidate(object sender, RoutedEventArgs e)
		{
			if (!this.ProcessAndValidateInput(ref this.prevKappaSat, this.tbxKappaSat, () => this.Mtrl.KappaSat, (double x) => this.Mtrl.KappaSat = x,
				  VariableHandler.KappaSat, new MNMtrlDataChange()))
			{
				e.Handled = true;
			}
		}

		private void tbxKrnc_TELVINOValidate(object sender, RoutedEventArgs e)
		{
			if (!this.ProcessAndValidateInput(ref this.prevKrnc, this.tbxKrnc, () => this.Mtrl.Krnc, (double x) => this.Mtrl.Krnc = x,
				  VariableHandler.Krnc, new MNMtrlDataChange()))
			{
				e.Handled = true;
			}
		}

		private void tbxFactSpeed_TELVINOValidate(object sender, RoutedEventArgs e)
		{
			if (!this.ProcessAndValidateInput(ref this.prevFactSpeed, this.tbxFactSpeed, () => this.Mtrl.FactSpeed, (double x) => this.Mtrl.FactSpeed = x,
				  VariableHandler.FactSpeed, new MNMtrlDataChange()))
			{
				e.Handled = true;
			}
		}

		private void tbxKappaSpeed_TELVINOValidate(object sender, RoutedEventArgs e)
		{
			if (!this.ProcessAndValidateInput(ref this.prevKappaSpeed, this.tbxKappaSpeed, () => this.Mtrl.KappaSpeed, (double x) => this.Mtrl.KappaSpeed = x,
				  VariableHandler.KappaSpeed, new MNMtrlDataChange()))
			{
				e.Handled = true;
			}
		}

		private void tbxFactStart_TELVINOValidate(object sender, RoutedEventArgs e)
		{
			if (!this.ProcessAndValidateInput(ref this.prevFactStart, this.tbxFactStart, () => this.Mtrl.FactStart, (double x) => this.Mtrl.FactStart = x,
				  VariableHandler.FactStart, new MNMtrlDataChange()))
			{
				e.Handled = true;
			}
		}

		private void tbxTauStart_TELVINOValidate(object sender, RoutedEventArgs e)
		{
			if (!this.ProcessAndValidateInput(ref this.prevTauStart, this.tbxTauStart, () => this.Mtrl.TauStart, (double x) => this.Mtrl.TauStart = x,
				  VariableHandler.TauStart, new MNMtrlDataChange()))
			{
				e.Handled = true;
			}
		}

		private void tbxAlfaMax_TELVINOValidate(object sender, RoutedEventArgs e)
		{
			if (!this.ProcessAndValidateInput(ref this.prevAlfaMax, this.tbxAlfaMax, () => this.Mtrl.AlfaMax, (double x) => this.Mtrl.AlfaMax = x,
				  VariableHandler.AlfaMax, new MNMtrlDataChange()))
			{
				e.Handled = true;
			}
		}

		/// <summary>
		/// Note the spelling difference: the text box is tbxTimeAlfaStop, while the label set in
		/// the constructor is tbTimeALfaStop.
		/// </summary>
		private void tbxTimeAlfaStop_TELVINOValidate(object sender, RoutedEventArgs e)
		{
			if (!this.ProcessAndValidateInput(ref this.prevTimeStopAlfa, this.tbxTimeAlfaStop, () => this.Mtrl.TimeStopAlfa, (double x) => this.Mtrl.TimeStopAlfa = x,
				  VariableHandler.TimeStopAlfa, new MNMtrlDataChange()))
			{
				e.Handled = true;
			}
		}

		private void tbxThetaRef_TELVINOValidate(object sender, RoutedEventArgs e)
		{
			if (!this.ProcessAndValidateInput(ref this.prevThetaRef, this.tbxThetaRef, () => this.Mtrl.ThetaRef, (double x) => this.Mtrl.ThetaRef = x,
				  VariableHandler.ThetaRef, new MNMtrlDataChange()))
			{
				e.Handled = true;
			}
		}

		private void tbxKappa3_TELVINOValidate(object sender, RoutedEventArgs e)
		{
			if (!this.ProcessAndValidateInput(ref this.prevKappa3, this.tbxKappa3, () => this.Mtrl.Kappa3, (double x) => this.Mtrl.Kappa3 = x,
				  VariableHandler.Kappa3, new MNMtrlDataChange()))
			{
				e.Handled = true;
			}
		}

		/// <summary>
		/// The caption above this box uses VariableHandler.Wn, but the value is formatted and
		/// parsed with VariableHandler.WnMax.
		/// </summary>
		private void tbxWnMax_TELVINOValidate(object sender, RoutedEventArgs e)
		{
			if (!this.ProcessAndValidateInput(ref this.prevWnMax, this.tbxWnMax, () => this.Mtrl.WnMax, (double x) => this.Mtrl.WnMax = x,
				  VariableHandler.WnMax, new MNMtrlDataChange()))
			{
				e.Handled = true;
			}
		}

		private void tbxQMax_TELVINOValidate(object sender, RoutedEventArgs e)
		{
			if (!this.ProcessAndValidateInput(ref this.prevQMax, this.tbxQMax, () => this.Mtrl.QMax, (double x) => this.Mtrl.QMax = x,
				  VariableHandler.QMax, new MNMtrlDataChange()))
			{
				e.Handled = true;
			}
		}

		private void tbxKappaQ_TELVINOValidate(object sender, RoutedEventArgs e)
		{
			if (!this.ProcessAndValidateInput(ref this.prevKappaQ, this.tbxKappaQ, () => this.Mtrl.KappaQ, (double x) => this.Mtrl.KappaQ = x,
				  VariableHandler.KappaQ, new MNMtrlDataChange()))
			{
				e.Handled = true;
			}
		}

		private void tbxQnMax_TELVINOValidate(object sender, RoutedEventArgs e)
		{
			if (!this.ProcessAndValidateInput(ref this.prevQnMax, this.tbxQnMax, () => this.Mtrl.QnMax, (double x) => this.Mtrl.QnMax = x,
				  VariableHandler.QnMax, new MNMtrlDataChange()))
			{
				e.Handled = true;
			}
		}

		private void tbxKappaQn_TELVINOValidate(object sender, RoutedEventArgs e)
		{
			if (!this.ProcessAndValidateInput(ref this.prevKappaQn, this.tbxKappaQn, () => this.Mtrl.KappaQn, (double x) => this.Mtrl.KappaQn = x,
				  VariableHandler.KappaQn, new MNMtrlDataChange()))
			{
				e.Handled = true;
			}
		}

		private void tbxFactFcc_TELVINOValidate(object sender, RoutedEventArgs e)
		{
			if (!this.ProcessAndValidateInput(ref this.prevFactFcc, this.tbxFactFcc, () => this.Mtrl.FactFcc, (double x) => this.Mtrl.FactFcc = x,
				  VariableHandler.FactFcc, new MNMtrlDataChange()))
			{
				e.Handled = true;
			}
		}

		private void tbxKappaFcc_TELVINOValidate(object sender, RoutedEventArgs e)
		{
			if (!this.ProcessAndValidateInput(ref this.prevKappaFcc, this.tbxKappaFcc, () => this.Mtrl.KappaFcc, (double x) => this.Mtrl.KappaFcc = x,
				  VariableHandler.KappaFcc, new MNMtrlDataChange()))
			{
				e.Handled = true;
			}
		}


		private void tbxFactFccn_TELVINOValidate(object sender, RoutedEventArgs e)
		{
			if (!this.ProcessAndValidateInput(ref this.prevFactFccn, this.tbxFactFccn, () => this.Mtrl.FactFccn, (double x) => this.Mtrl.FactFccn = x,
				  VariableHandler.FactFccn, new MNMtrlDataChange()))
			{
				e.Handled = true;
			}
		}

		private void tbxKappaFccn_TELVINOValidate(object sender, RoutedEventArgs e)
		{
			if (!this.ProcessAndValidateInput(ref this.prevKappaFccn, this.tbxKappaFccn, () => this.Mtrl.KappaFccn, (double x) => this.Mtrl.KappaFccn = x,
				  VariableHandler.KappaFccn, new MNMtrlDataChange()))
			{
				e.Handled = true;
			}
		}

		private void tbxFcc28DFactor_TELVINOValidate(object sender, RoutedEventArgs e)
		{
			if (!this.ProcessAndValidateInput(ref this.prevFcc28DFactor, this.tbxFcc28DFactor, () => this.Mtrl.Fcc28DFactor, (double x) => this.Mtrl.Fcc28DFactor = x,
				  VariableHandler.Fcc28DFactor, new MNMtrlDataChange()))
			{
				e.Handled = true;
			}
		}
		private void tbxFcc28DFactorn_TELVINOValidate(object sender, RoutedEventArgs e)
		{
			if (!this.ProcessAndValidateInput(ref this.prevFcc28DFactorn, this.tbxFcc28DFactorn, () => this.Mtrl.Fcc28DFactorn, (double x) => this.Mtrl.Fcc28DFactorn = x,
				  VariableHandler.Fcc28DFactorn, new MNMtrlDataChange()))
			{
				e.Handled = true;
			}
		}

		/// <summary>
		/// The dialog receives the current limits and matrix list. The matrix size passed is again
		/// the number of limits minus one.
		/// </summary>
		private void bnSPEdit_Click(object sender, RoutedEventArgs e)
		{
			DlgEditSorpTranspOfTime dlg = new DlgEditSorpTranspOfTime();
			dlg.Owner = Window.GetWindow(this);
			dlg.Title = Xlator.X("Redigera sorption...");
			dlg.VarMatrix = VariableHandler.SorpMatrixCompPerkgC;
			dlg.MatrixSize = this.Mtrl.CurvatureBaseSorption.Length - 1;
			dlg.CurvatureLimits = this.Mtrl.CurvatureBaseSorption;
			dlg.ListMatrix = this.Mtrl.SorptionData;
			dlg.ShowDialog();
			if (dlg.DialogResult != true)
			{
				return;
			}
			// Only an OK result writes the dialog's limits and list back to Mtrl. The material is
			// updated before SetupSorption runs because that method reads the new limits and data
			// from Mtrl.
			this.Mtrl.CurvatureBaseSorption = dlg.CurvatureLimits;
			this.Mtrl.SorptionData = dlg.ListMatrix;
			// The notification goes out before the tabs are rebuilt from the new data.
			this.MNSendAll(new MNMtrlDataChange());
			this.SetupSorption();
		}

		/// <summary>
		/// Same flow as bnSPEdit_Click, using the transport limits, transport data and the
		/// TranspMatrixComp variable.
		/// </summary>
		private void bnTPEdit_Click(object sender, RoutedEventArgs e)
		{
			DlgEditSorpTranspOfTime dlg = new DlgEditSorpTranspOfTime();
			dlg.Owner = Window.GetWindow(this);
			dlg.Title = Xlator.X("Redigera transport...");
			dlg.VarMatrix = VariableHandler.TranspMatrixComp;
			dlg.MatrixSize = this.Mtrl.CurvatureBaseTransport.Length - 1;
			dlg.CurvatureLimits = this.Mtrl.CurvatureBaseTransport;
			dlg.ListMatrix = this.Mtrl.TransportData;
			dlg.ShowDialog();
			if (dlg.DialogResult != true)
			{
				return;
			}
			// The material is updated first, then listeners are notified, then the transport tabs
			// are rebuilt from Mtrl.
			this.Mtrl.CurvatureBaseTransport = dlg.CurvatureLimits;
			this.Mtrl.TransportData = dlg.ListMatrix;
			this.MNSendAll(new MNMtrlDataChange());
			this.SetupTransport();
		}

		/// <summary>
		/// Passes the material's Binder to the dialog and assigns nothing back. After OK the button
		/// caption is refreshed from Mtrl.Binder and a data-change notification is sent.
		/// </summary>
		private void buBindClass_Click(object sender, RoutedEventArgs e)
		{
			DlgEditBinders dlg = new DlgEditBinders
			{
				Owner = Window.GetWindow(this),
				Bind = this.Mtrl.Binder
			};
			dlg.ShowDialog();
			if (dlg.DialogResult == true)
			{
				this.buBindClass.Content = this.Mtrl.Binder.ToString();
				this.MNSendAll(new MNMtrlDataChange());
			}
		}

		/// <summary>
		/// Same pattern as the binder button, applied to ExpClass and the buExpClass caption.
		/// </summary>
		private void buExpClass_Click(object sender, RoutedEventArgs e)
		{
			DlgEditExpClasses dlg = new DlgEditExpClasses
			{
				Owner = Window.GetWindow(this),
				ExpClass = this.Mtrl.ExpClass
			};
			dlg.ShowDialog();
			if (dlg.DialogResult == true)
			{
				this.buExpClass.Content = this.Mtrl.ExpClass.ToString();
				this.MNSendAll(new MNMtrlDataChange());
			}
		}

		private void chbValidFrom_Click(object sender, RoutedEventArgs e)
		{
			// Comparing with true maps the nullable IsChecked so that an indeterminate (null)
			// state counts as false. EnableControls then switches the date box to match the new
			// flag.
			this.Mtrl.HasValidFrom = (true == this.chbValidFrom.IsChecked);
			this.EnableControls();
			this.MNSendAll(new MNMtrlDataChange());
		}

		private void chbValidTo_Click(object sender, RoutedEventArgs e)
		{
			this.Mtrl.HasValidTo = (true == this.chbValidTo.IsChecked);
			this.EnableControls();
			this.MNSendAll(new MNMtrlDataChange());
		}

		private void chbHistorical_Click(object sender, RoutedEventArgs e)
		{
			// The historical flag has no linked text box, so EnableControls is not called here.
			this.Mtrl.IsHistorical = (true == this.chbHistorical.IsChecked);
			this.MNSendAll(new MNMtrlDataChange());
		}

		private void chbCO2Ekv_Click(object sender, RoutedEventArgs e)
		{
			// Enables or disables tbxCO2Ekv together with the flag. The stored CO2 value is kept
			// when the box is disabled.
			this.Mtrl.HasCO2Equ = (true == this.chbCO2Ekv.IsChecked);
			this.EnableControls();
			this.MNSendAll(new MNMtrlDataChange());
		}

		private void tbxValidFrom_TELVINOValidate(object sender, RoutedEventArgs e)
		{
			// The date is handled with DateTime lambdas and the ValidFromDate variable, which
			// formatted the initial text in SetupControls.
			if (!this.ProcessAndValidateInput(ref this.prevValidFrom, this.tbxValidFrom, () => this.Mtrl.ValidFrom, (DateTime x) => this.Mtrl.ValidFrom = x,
				  VariableHandler.ValidFromDate, new MNMtrlDataChange()))
			{
				e.Handled = true;
			}
		}

		private void tbxValidTo_TELVINOValidate(object sender, RoutedEventArgs e)
		{
			if (!this.ProcessAndValidateInput(ref this.prevValidTo, this.tbxValidTo, () => this.Mtrl.ValidTo, (DateTime x) => this.Mtrl.ValidTo = x,
				  VariableHandler.ValidToDate, new MNMtrlDataChange()))
			{
				e.Handled = true;
			}
		}

		private void tbxCO2Ekv_TELVINOValidate(object sender, RoutedEventArgs e)
		{
			if (!this.ProcessAndValidateInput(ref this.prevCO2, this.tbxCO2Ekv, () => this.Mtrl.CO2Equ, (double x) => this.Mtrl.CO2Equ = x,
				  VariableHandler.CO2Equ, new MNMtrlDataChange()))
			{
				e.Handled = true;
			}
		}

		/// <summary>
		/// Clicking the button that is already checked returns early, so re-clicking the current
		/// recipe type sends no repeated notification.
		/// </summary>
		private void rbGeneral_Click(object sender, RoutedEventArgs e)
		{
			if (this.Mtrl.RecipeTypeWannaBe == MAbsYoungConcrete.MConcreteRecipeTypeEnum.General)
			{
				return;
			}
			// Only RecipeTypeWannaBe is changed. The other two radio buttons follow through WPF's
			// radio grouping, not through code here.
			this.Mtrl.RecipeTypeWannaBe = MAbsYoungConcrete.MConcreteRecipeTypeEnum.General;
			this.MNSendAll(new MNMtrlDataChange());
		}

		private void rbFullTested_Click(object sender, RoutedEventArgs e)
		{
			if (this.Mtrl.RecipeTypeWannaBe == MAbsYoungConcrete.MConcreteRecipeTypeEnum.FullyTested)
			{
				return;
			}
			this.Mtrl.RecipeTypeWannaBe = MAbsYoungConcrete.MConcreteRecipeTypeEnum.FullyTested;
			this.MNSendAll(new MNMtrlDataChange());
		}

		private void rbOwn_Click(object sender, RoutedEventArgs e)
		{
			if (this.Mtrl.RecipeTypeWannaBe == MAbsYoungConcrete.MConcreteRecipeTypeEnum.Own)
			{
				return;
			}
			this.Mtrl.RecipeTypeWannaBe = MAbsYoungConcrete.MConcreteRecipeTypeEnum.Own;
			this.MNSendAll(new MNMtrlDataChange());
		}

		/// <summary>
		/// The validation predicate always returns true and the error message is empty, so any
		/// text, including an empty string, is accepted. A change still sends the name-change
		/// notification.
		/// </summary>
		private void tbxDescription_TELVINOValidate(object sender, RoutedEventArgs e)
		{
			if (!ProcessAndValidateInputString(this.tbxDescription,
					() => this.Mtrl.Description,
					(string x) => this.Mtrl.Description = x,
					(string x) => { return true; },
					"", new MNMtrlNameChange()))
			{
				e.Handled = true;
			}
		}
		#endregion
	}
}

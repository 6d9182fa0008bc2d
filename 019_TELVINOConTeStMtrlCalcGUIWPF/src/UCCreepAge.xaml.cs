/*
 * Shows one creep age as a tab control: the first tab holds the temperature editor, and each
 * rebuild adds one tab per loaded sample and, when the age uses common samples, one per unloaded
 * sample. SetNewAge stores the age and passes it to the temperature editor, then NewMixStructure
 * rebuilds the sample tabs and refreshes that editor.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

using TELVINO.ConTeSt.MtrlCalcBO;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.MtrlCalcGUIWPF
{
	public partial class UCCreepAge : MyMechUC
	{
		public CreepAge CAge { get; private set; }

		public UCCreepAge()
		{
			InitializeComponent();
			pageTitles = new string[1];
			tblTemp.Text = pageTitles[0] = Xlator.XI("253ecb9f-c73e-4d70-8c35-e0f247c338f9", "Temperatur");
			ucTemp.MNSetParent(this);
			ucLoadedSamples = new List<UCCreepLoadedSample>();
			ucUnloadedSamples = new List<UCCreepUnloadedSample>();
		}

		private bool firstExecuted = false;

		string[] pageTitles;

		List<UCCreepLoadedSample> ucLoadedSamples;
		List<UCCreepUnloadedSample> ucUnloadedSamples;

		private void LayoutSamples()
		{
			// Removes every tab after index 0, so the first tab survives each rebuild while the
			// sample tabs are recreated from the current lists.
			while (tcMain.Items.Count > 1)
				tcMain.Items.RemoveAt(1);

			ucLoadedSamples.Clear();
			// Headers count from 1, so three loaded samples give tabs 1, 2 and 3, added after the
			// first tab.
			for (int i = 0; i < CAge.LoadedSampleList.Count; i++)
			{
				TabItem ti = new TabItem();

				TextBlock tb = new TextBlock()
				{
					Text = string.Format(Xlator.XI("068337df-9646-4be6-be0e-5c47d96dbb5d", "Belastad provkropp {0}"),
						i + 1)
				};

				StackPanel sp = new StackPanel() { Orientation = Orientation.Horizontal, Margin = new Thickness(0) };

				sp.Children.Add(tb);

				ti.Header = sp;

				UCCreepLoadedSample uccls = new UCCreepLoadedSample();
				uccls.MNSetParent(this);
				uccls.Sample = CAge.LoadedSampleList[i];
				uccls.NewMixStructure();
				ti.Content = uccls;

				ucLoadedSamples.Add(uccls);

				tcMain.Items.Add(ti);

			}

			// Unloaded-sample tabs are added only when UseCommonSamples is true; they follow the
			// loaded tabs and also number from 1.
			if (CAge.UseCommonSamples)
				for (int i = 0; i < CAge.UnloadedSampleList.Count; i++)
				{
					TabItem ti = new TabItem();

					TextBlock tb = new TextBlock()
					{
						Text = string.Format(Xlator.XI("9a56b3a6-d393-4303-866d-eddfdb81f45c", "Obelastad provkropp {0}"),
							i + 1)
					};

					StackPanel sp = new StackPanel() { Orientation = Orientation.Horizontal, Margin = new Thickness(0) };

					sp.Children.Add(tb);

					ti.Header = sp;

					UCCreepUnloadedSample uccls = new UCCreepUnloadedSample();
					uccls.MNSetParent(this);
					uccls.Sample = CAge.UnloadedSampleList[i];
					uccls.NewMixStructure();
					ti.Content = uccls;

					ucUnloadedSamples.Add(uccls);

					tcMain.Items.Add(ti);
				}
		}

		private void OnLoaded(object sender, RoutedEventArgs e)
		{
			if (!firstExecuted)
			{
				firstExecuted = true;
			}
		}

		public void SetNewAge(CreepAge cage)
		{
			// A null age only disables the control; the previous CAge and its tabs are left in
			// place.
			if (cage == null)
			{
				IsEnabled = false;
				return;
			}
			CAge = cage;
			ucTemp.CAge = CAge;
			NewMixStructure();

		}

		public void NewMixStructure()
		{
			// With no age the whole control is disabled; otherwise the tabs are rebuilt before the
			// temperature editor refreshes.
			IsEnabled = CAge != null;
			if (CAge == null) return;
			LayoutSamples();
			ucTemp.NewMixStructure();
		}
	}
}

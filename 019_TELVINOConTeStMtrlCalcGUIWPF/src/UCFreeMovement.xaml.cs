/*
 * Hosts three child controls for free-movement work, labels their headers with translated titles
 * and forwards each new concrete mix to them. On first load it registers itself as parent of each
 * child; SetNewMix then hands the mix, or part of it, down and refreshes every child through
 * NewMixStructure.
 */
namespace TELVINO.ConTeSt.MtrlCalcGUIWPF
{
	using System.Windows;
	using System.Windows.Controls;

	using MtrlCalcBO;
	using Xlator = MiscNoSer.Xlator;

	/// <summary>
	/// Interaction logic for UCFreeMovement.xaml
	/// </summary>
	public partial class UCFreeMovement : MyMechUC
	{
		private bool firstExecuted = false;

		private string[] pageTitles;

		public ConcreteMixMech Mix { get; private set; }

		public UCFreeMovement()
		{
			InitializeComponent();

			pageTitles = new string[4];
			tblTempCtrlCurve.Text = pageTitles[0] = Xlator.XI("5f2ffb78-7343-47be-b813-322d3738eeaa", "Temperaturkontrollkurva");
			tblImport.Text = pageTitles[1] = Xlator.XI("a8773bd7-4c8d-4cca-9355-97908cf158d9", "Import av data");
			tblGet.Text = pageTitles[2] = Xlator.XI("898c40a3-7f2d-4ce6-a98b-dce489f6fa8a", "Beräkning av parametrar");
		}

		private void OnLoaded(object sender, RoutedEventArgs e)
		{
			// Loaded can fire again when the control is shown again, so this flag keeps parent
			// registration to one run.
			if (!firstExecuted)
			{
				firstExecuted = true;

				ucTempCtrlCurve.MNSetParent(this);
				
				ucImport.MNSetParent(this);
				
				ucGet.MNSetParent(this);
			}
		}

		public void SetNewMix(ConcreteMixMech mix)
		{
			// A null mix disables the control and leaves Mix and the children unchanged.
			if (mix == null)
			{
				this.IsEnabled = false;
				return;
			}

			Mix = mix;

			ucTempCtrlCurve.SetNewMix(Mix);

			ucImport.SetNewMix(Mix); // Hela mixet sätts....

			// ucGet receives only the Adfm of the mix's free-movement part, not the whole mix.
			ucGet.Adfm = Mix.AFreeMovement.Adfm;

			NewMixStructure();
		}

		/// <summary>
		/// WHOLE new mix
		/// </summary>
		public void NewMixStructure()
		{
			// Stays disabled until a mix has been set.
			this.IsEnabled = Mix != null;
			if (Mix == null)
				return;

			ucTempCtrlCurve.NewMixStructure();

			ucImport.NewMixStructure();

			ucGet.NewMixStructure();
		}
	}
}

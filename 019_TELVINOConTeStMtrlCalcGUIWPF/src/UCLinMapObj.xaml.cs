/*
 * Edits a LinearMap's factor and offset in two text boxes: OnLoaded formats the map's current
 * values into them, IsContentsValid parses both into a new ResultMap, and GetContentBeforeClosing
 * applies ResultMap to Map through SetTo. Map and MapName must be set before the control loads.
 */
using System.Windows;
using System.Windows.Controls;

using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.MtrlCalcBO;
using TELVINO.ConTeSt.MiscGUIWPF;

namespace TELVINO.ConTeSt.MtrlCalcGUIWPF
{
	public partial class UCLinMapObj : UserControl
	{
		public LinearMap Map { get; set; }
		public string MapName { get; set; }
		VarDefDG vdFactor;
		VarDefDG vdOffset;

		public UCLinMapObj()
		{
			InitializeComponent();
			tbFactor.Text = Xlator.XI("d5fe9760-8f4e-4fff-92be-095d82647531", "Faktor");
			tbOffset.Text = Xlator.XI("0163a18c-bb65-4bdc-9c47-e2c6bff2c03a", "Offset");
		}

		private void OnLoaded(object sender, RoutedEventArgs e)
		{
			// Without a map the validators are never created and the text boxes keep their initial
			// text.
			if (Map == null) return;

			vdFactor = new VarDefDG(MapName + ": " + tbFactor.Text, "",
				new ValidatorDel<double>(delegate (double d) { return true; }), "", 6);

			vdOffset = new VarDefDG(MapName + ": " + tbOffset.Text, "",
				new ValidatorDel<double>(delegate (double d) { return true; }), "", 6);

			tbxFactor.Text = prevFactor = vdFactor.Format(Map.Factor);
			tbxOffset.Text = prevOffset = vdOffset.Format(Map.Offset);
			gbhdLinMap.Text = MapName;
		}

		protected LinearMap ResultMap;
		private string prevFactor;
		private string prevOffset;

		public bool IsContentsValid
		{
			get
			{
				// Parsing into locals means ResultMap is replaced only when both values pass; a
				// failing factor returns before the offset is checked.
				double factor = 0, offset = 0;
				if (!ProcessAndValidate.ProcessAndVaildate(ref factor, vdFactor,
					tbxFactor)) return false;
				if (!ProcessAndValidate.ProcessAndVaildate(ref offset, vdOffset,
					tbxOffset)) return false;
				ResultMap = new LinearMap(factor, offset);
				return true;
			}
		}

		public void GetContentBeforeClosing()
		{
			// ResultMap holds the values from the last successful IsContentsValid read, so that
			// read must come first.
			Map.SetTo(ResultMap);
		}

	}
}

/*
 * A WPF user control that shows a text summary of a concrete mix's results and can copy them to
 * the clipboard. SetNewMix stores the mix, subscribes MixChanged to its change notification and
 * starts the first rebuild, so every later change rebuilds the text through SetupRes. SetupRes
 * gathers lines from each result section into one list, with a blank line after each section. The
 * export button fills one MDTYoungConcrete2013 object from four sections and copies nothing if any
 * of them reports failure.
 */
using TELVINO.ConTeSt.Materials;
using TELVINO.ConTeSt.MiscGUIWPF;
using TELVINO.ConTeSt.MtrlCalcBO;

using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Controls;

namespace TELVINO.ConTeSt.MtrlCalcGUIWPF
{
    /// <summary>
    /// Interaction logic for UCResults.xaml
    /// </summary>
    public partial class UCResults : MyUC
    {
        public ConcreteMix Mix { get; private set; }

        public UCResults()
        {
            InitializeComponent();
            gbhrResults.Text = MiscNoSer.Xlator.XI("5fc1d88e-5696-4993-b2fb-66892cef2925", "Samlade resultat");
            butxExpClip.Text = MiscNoSer.Xlator.XI("ba857b97-a520-4923-9e2a-e102e70ef4e0", "Exportera till urklipp");
        }
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// to be called by main app when new mix structure and changed a mix dataset 
        /// </summary>
        public void NewMixStructure()
        {
            // The control is disabled while Mix is null, and its button handler reads Mix without
            // checking it.
            this.IsEnabled = Mix != null;
            if (Mix == null)
                return;
            SetupRes();
        }

        /// <summary>
        /// set on mix and connect 
        /// </summary>
        /// <param name="mix"></param>
        public void SetNewMix(ConcreteMix mix)
        {
            if (mix == null)
            {
                this.IsEnabled = false;
                return;
            }
            Mix = mix;
            Mix.ChangedNotify += MixChanged;
            NewMixStructure();
        }

        private void buExpClip_Click(object sender, RoutedEventArgs e)
        {
            var mdtMix = new MDTYoungConcrete2013();
            // The || short-circuits, so the first section that returns false leaves the later ones
            // unread and shows the message instead.
            if (!Mix.AMatFcc.AdMat.GetRes(mdtMix)
                || !Mix.AMatFcc.AdRefFcc.GetRes(mdtMix)
                || !Mix.AHeat.AdHeat.GetRes(mdtMix)
                || !Mix.AFccRed.AdFccRed.GetRes(mdtMix)
                )
            {
                MessageBox.Show(MiscNoSer.Xlator.XI("df97f535-0d5b-416d-88fc-74fc6d2634c2", "Kan inte exportera  ej kompletta data"));
                return;
            }

            mdtMix.Name = Mix.MixName;
            DataObject clipObj = new DataObject();
            clipObj.SetData(mdtMix);
            // Passing true keeps the data on the clipboard after the application exits.
            Clipboard.SetDataObject(clipObj, true);
        }

        private void SetupRes()
        {
            tbxRes.Text = "";
            if (Mix == null)
                return;
            List<string> lResults = new List<string>();

            Mix.AMatFcc.AdMat.GetRes(lResults);
            lResults.Add("");
            Mix.AMatFcc.AdRefFcc.GetRes(lResults);
            lResults.Add("");
            Mix.AHeat.AdHeat.GetRes(lResults);
            lResults.Add("");
            Mix.AFccRed.AdFccRed.GetRes(lResults);
            lResults.Add("");
            // Only a ConcreteMixMech adds its relaxation, free movement and stress sections, in
            // that order, after the four common ones.
            if (Mix is ConcreteMixMech cMech)
            {
                cMech.ACreep.ARelax.GetRes(lResults);
                lResults.Add("");
                cMech.AFreeMovement.Adfm.GetRes(lResults);
                lResults.Add("");
                cMech.AStress.AdStr.GetRes(lResults);
                lResults.Add("");
            }

            StringBuilder sb = new StringBuilder();
            lResults.ForEach(s =>
            {
                sb.AppendLine(s);
            });

            tbxRes.Text = sb.ToString();
        }


        public void MixChanged()
        {
            SetupRes();
        }
    }
}

/*
 * User control that hosts four sub-steps for a concrete mix: data import, preliminary strength,
 * maturity and final strength. SetNewMix hands the mix's AMatFcc data to each child control, then
 * NewMixStructure reads the mix structure. It enables only the steps whose values are calculated
 * and relabels the others as unused. Each child is told to refresh after its enabled state is set,
 * and the children are linked to this control once, on first load.
 */
using System.Windows;
using System.Windows.Controls;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscGUIWPF;
using TELVINO.ConTeSt.MtrlCalcBO;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.MtrlCalcGUIWPF
{
    /// <summary>
    /// Interaction logic for UCMatStr.xaml
    /// </summary>
    public partial class UCMatStr : MyUC
    {
        /// <summary>
        /// Guards OnLoaded, because WPF can raise Loaded again whenever the control is re-added to
        /// the visual tree, and the children should be linked only once.
        /// </summary>
        private bool firstExecuted = false;
        /// <summary>
        /// Keeps the plain titles, indexed 0 import, 1 preliminary strength, 2 maturity and 3 final
        /// strength. A step can then switch to the wrapped "unused" form and back without losing
        /// its original text.
        /// </summary>
        private string[] pageTitles;

        public ConcreteMix Mix { get; private set; }

        public UCMatStr()
        {
            this.InitializeComponent(); 
            pageTitles = new string[4];
            tblImport.Text = pageTitles[0] = Xlator.XI("60894504-6488-4a56-830a-7558e086f9c1", "Import av data");
            tblPrelFcc.Text = pageTitles[1] = Xlator.XI("e680b4d6-5b89-4a29-b831-43ad72535a79", "Preliminär beräkning av hållfasthet");
            tblMat.Text = pageTitles[2] = Xlator.XI("ca26e321-6726-421b-8500-b6da233d0ea8", "Beräkning av mognad");
            tblFcc.Text = pageTitles[3] = Xlator.XI("71d41710-b796-44dd-89ea-80f1527111f7", "Slutlig beräkning av hållfasthet");
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            if (!firstExecuted)
            {
                firstExecuted = true;
                ucMatStrImport.MNSetParent(this);
                ucMatStrGetPrelFcc.MNSetParent(this);
                ucMatStrGetMat.MNSetParent(this);
                ucMatStrGetFcc.MNSetParent(this);
            }
        }

        /// <summary>
        /// Sätter nytt matdata för alla delmoment.
        /// </summary>
        public void SetNewMix(ConcreteMix mix)
        {
            // A null mix only disables the control; Mix and the children keep whatever they were
            // given before.
            if (mix == null)
            {
                IsEnabled = false;
                return;
            }

            Mix = mix;
            ucMatStrImport.MixMatFcc = Mix.AMatFcc;
            ucMatStrGetPrelFcc.APrelFcc = mix.AMatFcc.AdPrelFcc;
            ucMatStrGetMat.MixMatFcc = Mix.AMatFcc;
            ucMatStrGetFcc.MixMatFcc = Mix.AMatFcc;

            NewMixStructure();
        }

        private void EnableImport(bool enable)
        {
            ucMatStrImport.IsEnabled = enable;
            if (enable)
                tblImport.Text = pageTitles[0];
            else
                tblImport.Text = string.Format(Xlator.XI("9961e9a1-c493-4440-8897-664b49d6fec5", "- ej använd ({0}) -"), pageTitles[0]);
        }
        private void EnableMaturity(bool enable)
        {
            // Preliminary strength and maturity are switched together, both following the maturity
            // setting.
            ucMatStrGetMat.IsEnabled = ucMatStrGetPrelFcc.IsEnabled = enable;
            if (enable)
            {
                tblPrelFcc.Text = pageTitles[1];
                tblMat.Text = pageTitles[2];
            }
            else
            {
                tblPrelFcc.Text = string.Format(Xlator.XI("2f4a08d6-5a39-41aa-bdc7-ba6495707978", "- ej använd ({0}) -"), pageTitles[1]);
                tblMat.Text = string.Format(Xlator.XI("3281d2b6-9203-4660-9edd-5b4a17a4f09d", "- ej använd ({0}) -"), pageTitles[2]);
            }
        }
        private void EnableFccRef(bool enable)
        {
            ucMatStrGetFcc.IsEnabled = enable;
            if (enable)
                tblFcc.Text = pageTitles[3];
            else
                tblFcc.Text = string.Format(Xlator.XI("39430864-6818-4e02-a8c5-8f0d6c6c37d6", "- ej använd ({0}) -"), pageTitles[3]);
        }

        /// <summary>
        /// Valt beräkningssätt har ändrats, aktivera och deaktivera diverse saker...
        /// </summary>
        public void NewMixStructure()
        {

            IsEnabled = Mix != null;
            if (Mix == null)
                return;

            // Är import, preliminär hållfasthet, mognad eller beräknad Fcc använda (redan inmatade alternativt ska matas in eller beräknas)?
            EnableImport(
                Mix.AStructure.UsedMaturity == ConcreteMixStruct.UsedType.UTCalc
                || Mix.AStructure.UsedRefFcc == ConcreteMixStruct.UsedType.UTCalc
                || Mix.AStructure.UsedFccRed == ConcreteMixStruct.UsedType.UTCalc
                );
            // Example: if only UsedRefFcc is UTCalc, import and final strength are enabled, while
            // preliminary strength and maturity show as unused. Import is enabled when any one of
            // the three uses is UTCalc.
            EnableMaturity(Mix.AStructure.UsedMaturity == ConcreteMixStruct.UsedType.UTCalc);
            EnableFccRef(Mix.AStructure.UsedRefFcc == ConcreteMixStruct.UsedType.UTCalc);

            // Each child refreshes only after all enabled states and titles above have been set.
            ucMatStrImport.NewMixStructure();
            ucMatStrGetPrelFcc.NewMixStructure();
            ucMatStrGetMat.NewMixStructure();
            ucMatStrGetFcc.NewMixStructure();
        }
    }
}

/*
 * Shows a concrete mix's creep data in a tab control made of fixed tabs from the markup, each
 * holding a child control, plus one tab per creep age built at run time. SetNewMix hands the mix's
 * creep, E-modulus and relaxation objects to the fixed child controls. NewMixStructure then
 * rebuilds the age tabs and asks each child control to refresh. Age tabs always sit in front of
 * the fixed tabs.
 */
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.MtrlCalcBO;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace TELVINO.ConTeSt.MtrlCalcGUIWPF
{
    public partial class UCCreep : MyMechUC
    {
        // Properties
        public ConcreteMixMech Mix           { get; private set; }  // By egenskap för GUI-element
        
        // Egna attribut        
        private bool firstExecuted;
        private string[] pageTitles;
        private List<UCCreepAge> ucAges;
        private int NonAgeTabCount;

        public UCCreep()
        {
            InitializeComponent();
            pageTitles = new string[4];
            tblEmodulus.Text = pageTitles[0] = Xlator.XI
                ("713e1912-bb86-4cc9-a59a-331a8cc6bdb0",
                "Beräkning av E-modul");
            tblAValues.Text = pageTitles[1] = Xlator.XI
                ("e1febe95-0e28-4c51-bea7-f3d74cd6c521",
                "Beräkning av A-värden");
            tblAFuncs.Text = pageTitles[2] = Xlator.XI
                ("0f014c52-7572-471c-a614-84422ba693dd",
                "Beräkning av A-funktioner");
            tblRelax.Text = pageTitles[3] = Xlator.XI
                ("415857cc-d962-45a7-abf3-c47182348bff",
                "Anpassning av relexation");
            // Taken right after InitializeComponent, before any age tab exists, so it counts only
            // the tabs declared in the markup.
            NonAgeTabCount = tcMain.Items.Count;
            this.ucAges = new List<UCCreepAge>();
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Loaded can be raised more than once for the same control, so the flag keeps the
            // child controls from being given their parent again.
            if (!firstExecuted)
            {
                firstExecuted = true;
                ucGetEmodulus.MNSetParent(this);
                ucGetAValues.MNSetParent(this);
                ucGetAFuncs.MNSetParent(this);
                ucGetRelax.MNSetParent(this);
            }
        }

        public void SetNewMix(ConcreteMixMech mix)
        {
            // A null mix only disables the control, leaving the previous Mix and the child
            // controls' data as they were.
            if (mix == null)
            {
                this.IsEnabled = false;
                return;
            }
            this.Mix = mix;
            this.ucGetEmodulus.AEmod = this.Mix.ACreep.AEmod;
            this.ucGetAValues.ACreep = this.Mix.ACreep;
            this.ucGetAFuncs.ACreep = this.Mix.ACreep;
            this.ucGetRelax.ARel = this.Mix.ACreep.ARelax;
            this.NewMixStructure();
        }

        #region Egenskaper och metoder om användargränssnittets struktur

        private void LayoutAges()
        {
            // Age tabs are kept at the front, so removing index 0 until only the fixed tabs remain
            // clears every old age tab.
            while (tcMain.Items.Count > NonAgeTabCount)
                tcMain.Items.RemoveAt(0);
            ucAges.Clear();
            foreach (CreepAge age in Mix.ACreep.ListAges)
            {
                TabItem ti = new TabItem();
                TextBlock tb = new TextBlock {Text = age.Name};
                StackPanel sp = new StackPanel {Orientation = Orientation.Horizontal, Margin = new Thickness(0)};
                sp.Children.Add(tb);
                ti.Header = sp;
                UCCreepAge uc = new UCCreepAge();
                uc.MNSetParent(this);
                uc.SetNewAge(age);
                ti.Content = uc;
                ucAges.Add(uc);
                // Inserting at the count minus one puts each age after the earlier ones and before
                // the fixed tabs: with ages A and B, A goes to index 0 and B to index 1.
                tcMain.Items.Insert(ucAges.Count - 1, ti);
            }
        }

        public void NewMixStructure()
        {
            this.IsEnabled = this.Mix != null;
            if (this.Mix == null) return;
            
            // LayoutAges reads Mix.ACreep.ListAges, so it must stay after the null check.
            this.LayoutAges();
            ucGetEmodulus.NewMixStructure();
            ucGetAValues.NewMixStructure();
            ucGetAFuncs.NewMixStructure();
            ucGetRelax.NewMixStructure();
        }

        #endregion Egenskaper och metoder om användargränssnittets struktur
    }
}

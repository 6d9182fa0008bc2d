using System.Collections.Generic;
using TELVINO.ConTeSt.Materials;
using System.Windows;

namespace TELVINO.ConTeSt.MaterialGUIWPF
{
    /// <summary>
    /// Fabrik för editeringsdialoger för material
    /// </summary>
    /// <remarks>tänkt att anropas från anropande program (ev. använder DLL:er bl.a)</remarks>
    public static class FactoryDlgEditMaterial
    {
        /// <summary>
        /// nödvänd typ för delagate
        /// </summary>
        /// <param name="mtrl"> XYC som skall editeras</param>
        /// <param name="editname">om namnet får editeras</param>
        /// <returns>Dialog, null om typen inte hanteras</returns>
        public delegate System.Windows.Window GetYCDialogDel(MAbsYoungConcrete mtrl, bool editname);

        /// <summary>
        /// List med delegat för young betong
        /// </summary>
        public static List<GetYCDialogDel> ListGetYCDelegates { get; private set; }

        static FactoryDlgEditMaterial()
        {
            ListGetYCDelegates = new List<GetYCDialogDel>();
        }

        /// <summary>
        /// Hämtar dialog för args mtrl
        /// </summary>
        /// <param name="mtrl">Material som skall editeras</param>
        /// <returns>Dialog, null om fel</returns>
        public static Window GetInsulationDialog(MAbsInsLayer mtrl, bool editname = false)
        {
            if (mtrl.IsConfidential) { return null; }

            if (mtrl is MInsLayer2013)
            {
                return new DlgEditMInsLayer2013() { EditName = editname, InsLayer = (MInsLayer2013)mtrl };
            }

            return null;
        }

        /// <summary>
        /// Hämtar dialog för args mtrl för Icke hydratis materialtyp
        /// </summary>
        /// <param name="mtrl">Material som skall editeras</param>
        /// <returns>Dialog, null om fel</returns>
        public static Window GetNonHydratingDialog(MAbsNonHydratingMaterial mtrl, bool editname = false)
        {
            if (mtrl.IsConfidential) { return null; }

            // specifik typ först
            if (mtrl is MNonHydratingMaterialRelaxSE2024)
            {
                return new DlgEditMNonHydratingMaterialRelaxSE2024()
                { EditName = editname, Mtrl = (MNonHydratingMaterialRelaxSE2024)mtrl };
            }
            // specifik typ först
            if (mtrl is MNonHydratingMaterialSE2024)
            {
                return new DlgEditMNonHydratingMaterialSE2024()
                { EditName = editname, Mtrl = (MNonHydratingMaterialSE2024)mtrl };
            }
            if (mtrl is MNonHydratingMaterial2013)
            {
                return new DlgEditMNonHydratingMaterial2013()
                {
                    EditName = editname,
                    Mtrl = (MNonHydratingMaterial2013)mtrl
                };
            }

            return null;
        }

        /// <summary>
        /// Hämtar dialog för args mtrl, och original för diff proud
        /// </summary>
        /// <param name="mtrl">Material som skall editeras</param>
        /// <param name="orgmtrl">originalet för ev diff pruod</param>
        /// <returns>Dialog, null om fel</returns>
        public static Window GetYoungConcreteDialog(MAbsYoungConcrete mtrl, MAbsYoungConcrete orgmtrl, bool editname = false)
        {
            // testa först med ställt arg
            if (orgmtrl.IsConfidential) { return null; }

            if (mtrl is MYoungConcreteSE2024)
            {
                return new DlgEditMYoungConcreteSE2024()
                {
                    EditName = editname,
                    Mtrl = (MYoungConcreteSE2024)mtrl,
                    OrgMtrl = (MYoungConcreteSE2024)orgmtrl
                };
            }
            if (mtrl is MYoungConcrete2013)
            {
                return new DlgEditMYoungConcrete2013()
                {
                    EditName = editname,
                    Mtrl = (MYoungConcrete2013)mtrl,
                    OrgMtrl = (MYoungConcrete2013)orgmtrl
                };
            }

            // colla ev uservarianter i delegater
            foreach (var del in ListGetYCDelegates)
            {
                var xx = del(mtrl, editname);
                if (xx != null) { return xx; }
            }

            // inget att göra
            return null;
        }
    }
}

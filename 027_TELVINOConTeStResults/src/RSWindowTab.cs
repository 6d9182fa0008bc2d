/*
 * Names a window tab and holds one diagram slot per cell of its layout. The layout type fixes the
 * slot count in the constructor.
 */
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Serialization;


namespace TELVINO.ConTeSt.Results
{
    [CanonicalTarget("EB8CA1BD-9262-4A0C-AADE-84F069F6D2F4", Scope.Product)]
    public class RSWindowTab
    {
        private NGName theName;
        public NGName Name => theName;

        [CanonicalTarget("069AD6A7-8386-4236-8D8A-02587E321AA8", Scope.Product)]
        public enum TabTypeEnum
        {
            Diag1x1,
            Diag1x2,
            Diag2x1,
            Diag2x2,
            Diag3x1,
        }

        private TabTypeEnum tabType;
        public TabTypeEnum TabType => tabType;

        /// <summary>
        /// Fixed-size array of slots. Its length equals the cell count of TabType.
        /// </summary>
        private RSAbsDiag[] theDiags;

        public RSAbsDiag[] Diags => theDiags;

        protected RSWindowTab(CanonicalTargetAttribute ct) { }

        /// <summary>
        /// The slots start null. 1x1 gets 1 slot, 1x2 and 2x1 get 2, 3x1 gets 3, and 2x2 gets 4.
        /// Every enum member is handled, so the array is always created.
        /// </summary>
        public RSWindowTab(string name, TabTypeEnum tt)
        {
            theName = new NGName(name);
            tabType = tt;
            switch (tabType)
            {
                case TabTypeEnum.Diag1x1:
                    theDiags = new RSAbsDiag[1];
                    return;
                case TabTypeEnum.Diag1x2:
                case TabTypeEnum.Diag2x1:
                    theDiags = new RSAbsDiag[2];
                    return;
                case TabTypeEnum.Diag3x1:
                    theDiags = new RSAbsDiag[3];
                    return;
                case TabTypeEnum.Diag2x2:
                    theDiags = new RSAbsDiag[4];
                    return;
            }
        }
    }
}

/*
 * A user control that can sit in a tree of MyMechUC controls and reach the current ConcreteMixMech
 * either through its parent chain or through its own provider.
 */
using System.Windows;
using System.Windows.Controls;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.MiscGUIWPF;
using TELVINO.ConTeSt.MtrlCalcBO;

namespace TELVINO.ConTeSt.MtrlCalcGUIWPF
{
    public class MyMechUC : MyUC
    {
        protected MyMechUC MNMechParent;   // Parent that can just be a MyMechUC.

        protected internal IMechProblemProvider PMechProvider { get; protected set; }

        // Properties dynamically generated
        public ConcreteMixMech CurProblemMechDocument
        {
            get
            {
                // Asks the parent first, recursing up to the root; the root's provider supplies
                // the document. A root without a provider yields null.
                if (MNMechParent != null)
                {
                    return MNMechParent.CurProblemMechDocument;
                }
                else
                {
                    if (PMechProvider == null)
                    {
                        return null;
                    }

                    return PMechProvider.MixMech;
                }
            }
        }

        public MyMechUC()
        {
        }

        /// <summary>
        /// Sets both the general and the mechanical parent and copies the parent's mechanical
        /// provider into both provider properties before registering with the parent. Passing null
        /// clears both parents but leaves the existing providers unchanged.
        /// </summary>
        public void MNSetParent(MyMechUC parent)
        {
            MNParent = parent;
            MNMechParent = parent;

            if (parent != null)
            {
                PProvider = parent.PMechProvider;
                PMechProvider = parent.PMechProvider;
                parent.MNAddChild(this);
            }
        }
    }
}

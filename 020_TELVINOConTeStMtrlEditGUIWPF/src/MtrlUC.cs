    /*
     * A base WPF user control whose instances form a parent/child tree and pass notification
     * objects along it, plus helpers that read text boxes, store new values and mark bad input.
     * MNSendAll hands a notification to the parent and to each child, skipping the control it came
     * from. The default MyNotify forwards it the same way, so it spreads through the tree without
     * going straight back to its sender. MNSetParent links both directions, and MNRemove unlinks
     * from the parent.
     */
    using TELVINO.ConTeSt.Materials;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscGUIWPF;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace TELVINO.ConTeSt.MtrlEditGUIWPF {
    public partial class MtrlUC : System.Windows.Controls.UserControl {

        /// <summary>
        /// Stays null for a root control until MNSetParent is called.
        /// </summary>
        protected MtrlUC MNParent = null;
        protected List<MtrlUC> MNChildren = new List<MtrlUC>();
        
        public delegate T getter<T>();
        public delegate void setter<T>(T v);
        protected delegate bool validatestring(string s);
        public delegate string validator<T>(T v);

        public abstract class MtrlNotification { } ;

        public class MNMtrlDataChange : MtrlNotification { };
        public class MNMtrlNameChange : MtrlNotification { };

        public MtrlUC() {

        }

        /// <summary>
        /// source is the control that just delivered the notification. For example, when child C
        /// notifies parent P, P forwards it with source C, so it reaches P's parent and siblings
        /// but not C again.
        /// </summary>
        public void MNSendParent(MtrlNotification notif, MtrlUC source = null) {
            if(MNParent != null && MNParent!=source) {
                MNParent.MyNotify(notif, this);
            }
        }

        public void MNSendChildren(MtrlNotification notif, MtrlUC source = null) {
            foreach(MtrlUC tmp in MNChildren) {
                if(tmp!=source) {
                    tmp.MyNotify(notif, this);
                }
            }
        }

        public void MNSendAll(MtrlNotification notif, MtrlUC source = null) {
            MNSendParent(notif, source);
            MNSendChildren(notif, source);
        }

        /// <summary>
        /// Overrides should call this base method, or propagation stops at that control.
        /// </summary>
        public virtual void MyNotify(MtrlNotification notif, MtrlUC source) {
            MNSendAll(notif, source);
            /*subpanels override this to do something and then call it*/
        }

        /// <summary>
        /// MNAddChild ignores duplicates, so repeated calls leave one entry.
        /// </summary>
        public void MNSetParent(MtrlUC parent) {
            MNParent = parent;
            if(parent != null) {
                parent.MNAddChild(this);
            }
        }
        public void MNAddChild(MtrlUC child) {
            if(!MNChildren.Contains(child)) {
                MNChildren.Add(child);
            }
        }
        /// <summary>
        /// Only the link to the parent is cut; this control's own children keep theirs.
        /// </summary>
        public void MNRemove() {
            if(MNParent!=null) {
                MNParent.MNRemoveChild(this);
            }
            MNParent = null;
        }
        public void MNRemoveChild(MtrlUC child) {
            if(MNChildren.Contains(child)) {
                MNChildren.Remove(child);
            }
        }

        protected bool ProcessAndValidateInput<T>(ref string prevString, System.Windows.Controls.TextBox tbx, 
            getter<T> getvalue, setter<T> setvalue, VarDef<T> varhandler, MtrlNotification notif, validator<T> validatevalue = null)
        {
            // The setter is wrapped so that, after storing, it broadcasts notif with no source,
            // reaching both parent and all children.
            return ProcessAndValidate.ProcessAndValidateInput(ref prevString, tbx, new ProcessAndValidate.getter<T>(getvalue), (T x) =>
            {
                setvalue(x);
                if (notif != null)
                {
                    MNSendAll(notif);
                }
            }, varhandler, validatevalue == null ? null : new ProcessAndValidate.validator<T>(validatevalue));
        }

        protected bool ProcessAndValidateInputString(System.Windows.Controls.TextBox tbx,
            getter<string> getvalue, setter<string> setvalue, validatestring validator, string errorstring, MtrlNotification notif)
        {
            string errtext = null;
            // Unchanged trimmed text counts as valid and clears any earlier error marking.
            bool b = getvalue().Equals(tbx.Text.Trim());
            if (!b) {
                if (validator(tbx.Text.Trim())) {
                    setvalue(tbx.Text.Trim());
                    if(notif!=null) {
                        MNSendAll(notif);
                    }
                } else {
                    errtext = errorstring;
                }
            } 
            // A valid value gets no tooltip and a white background; an invalid one shows
            // errorstring on red.
            tbx.ToolTip = errtext;
            tbx.Background = errtext == null ? Brushes.White : Brushes.Red;
            return errtext == null;
        }
    }
}

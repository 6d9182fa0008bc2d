/*
 * Base WPF user control that links controls into a parent/child tree, relays notification objects
 * through it, and checks text box input. A control joins the tree with MNSetParent, which
 * registers it with the parent and takes the parent's problem provider. The root's provider
 * supplies the concrete mix that every descendant reads. Each receiver forwards a notification
 * onward, but never back to its sender.
 */
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscGUIWPF;
using TELVINO.ConTeSt.MtrlCalcBO;
using TELVINO.ConTeSt.Problem;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
#nullable enable
namespace TELVINO.ConTeSt.MtrlCalcGUIWPF
{
    public class MyUC : UserControl
    {
        protected MyUC? MNParent;
        protected internal IProblemProvider? PProvider { get; protected set; }
        /// <summary>
        /// Walks up the parent chain, so only the root's provider is asked for the mix; the result
        /// is null when the root has no provider.
        /// </summary>
        public ConcreteMix? CurProblemDocument => MNParent != null ? MNParent.CurProblemDocument : PProvider?.Mix;
        protected List<MyUC> MNChildren = new();

        public MyUC() : base()
        { }

        public void MNSendParent(MyNotification notif, MyUC? source = null)
        {
            if (MNParent != null && MNParent != source) MNParent.MyNotify(notif, this);
        }

        public void MNSendChildren(MyNotification notif, MyUC? source = null)
        {
            foreach (MyUC c in MNChildren)
                if (c != source) c.MyNotify(notif, this);
        }

        public void MNSendAll(MyNotification notif, MyUC? source = null)
        {
            MNSendParent(notif, source);
            MNSendChildren(notif, source);
        }

        /// <summary>
        /// By default a notification goes to the parent and children, skipping the sender. A child
        /// notified by its parent passes it down but not back up, so it crosses the tree once
        /// without echoing.
        /// </summary>
        public virtual void MyNotify(MyNotification notif, MyUC? source)
        {
            MNSendAll(notif, source);
        }

        public void MNSetParent(MyUC? parent)
        {
            MNParent = parent;
            // The provider is copied once, at attach time, so a parent's provider must be set
            // before its children attach.
            if (parent != null) { PProvider = parent.PProvider; parent.MNAddChild(this); }
        }

        public void MNAddChild(MyUC child)
        {
            if (!MNChildren.Contains(child)) MNChildren.Add(child);
        }

        public void MNRemove()
        {
            if (MNParent != null) MNParent.MNRemoveChild(this);
            MNParent = null;
        }

        public void MNRemoveChild(MyUC child)
        {
            if (MNChildren.Contains(child)) MNChildren.Remove(child);
        }

        protected bool ProcessAndValidateInput<T>(ref string prevString, TextBox tbx, ProcessAndValidate.getter<T> getvalue, ProcessAndValidate.setter<T> setvalue, VarDef<T> varhandler, MyNotification? notif = null, ProcessAndValidate.validator<T>? validatevalue = null)
        {
            // Wraps the setter so the notification goes out each time the shared routine calls it.
            return ProcessAndValidate.ProcessAndValidateInput<T>(ref prevString, tbx, getvalue, x => { setvalue(x); if (notif != null) MNSendAll(notif); }, varhandler, validatevalue);
        }

        protected delegate bool validatestring(string s);
        protected bool ProcessAndValidateInputString(TextBox tbx, ProcessAndValidate.getter<string> getvalue, 
            ProcessAndValidate.setter<string> setvalue, validatestring validator, string errorstring, MyNotification? notif)
        {
            string? errs = null;
            // Validation runs only when the trimmed text differs from the stored value. For
            // example, stored "abc" with text " abc " sets nothing, sends nothing and clears the
            // red error marking.
            if (!getvalue().Equals(tbx.Text.Trim()))
            {
                if (validator(tbx.Text.Trim()))
                {
                    setvalue(tbx.Text.Trim());
                    if (notif != null) MNSendAll(notif);
                }
                else
                    errs = errorstring;
            }
            tbx.ToolTip = errs;
            tbx.Background = (errs == null) ? Brushes.White : Brushes.Red;
            return (errs == null);
        }

        /// <summary>
        /// The notification classes carry no data; the type alone tells which kind of change
        /// happened.
        /// </summary>
        public abstract class MyNotification
        {
            protected MyNotification()
            { }
        }

        public class MNDocumentChange : MyNotification
        {
            public MNDocumentChange() : base()
            { }
        }

        public class MNNewMixStructure : MyNotification
        {
            public MNNewMixStructure() : base()
            { }
        }

        public class MNAgeAValuelChanged : MyNotification
        {
            public MNAgeAValuelChanged() : base()
            { }
        }

    }
}

using System.Windows;

namespace TELVINO.ConTeSt.MiscGUIWPF.Printing
{
    /// <summary>
    /// A report part that places itself on the paginator's pages and builds its own visual when a
    /// page is rendered.
    /// </summary>
    public abstract class RPCOAbs
    {
        protected RPCOAbs()
        { }

        /// <summary>
        /// Repaginate calls this again on a fresh page list, so it must be repeatable.
        /// </summary>
        public abstract void AddToReport(BaseReportPaginator rp);

        public abstract UIElement GetUIElement();

        public RPCOPage Page { get; set; }

        // Mark if element should be kept with any following elements if
        // there isn't room for all elements on this page.
        public virtual bool KeepWithNext { get { return false; } }

        // Take used height of element into consideration when paginating
        public abstract double UsedHeight { get; }

        // Default implementation of numbering chapters and sub chapters.
        // Overridden as needed.
        public virtual void NumberChapters(ref int cn, ref int sn, ref int s2n)
        { }
    }
}

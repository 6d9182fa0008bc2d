/*
 * Front page of a printed report: a derived class supplies the page as a UserControl, and
 * GetDocPage wraps it as a DocumentPage for the paginator.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace TELVINO.ConTeSt.MiscGUIWPF.Printing
{
    public abstract class RPCOAbsFrontPage
    {
        public BaseReportPaginator Paginator { get; private set; }

        public RPCOAbsFrontPage(BaseReportPaginator rp)
        {
            Paginator = rp;
        }

        public DocumentPage GetDocPage()
        {
            return new DocumentPage((Visual)GetPageUC());
        }

        public abstract UserControl GetPageUC();
    }
}

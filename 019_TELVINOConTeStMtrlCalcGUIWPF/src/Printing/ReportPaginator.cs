/*
 * Lays out curve diagrams in a printed report. ReportPaginator sets up pages from a print ticket,
 * and AddDiagView wraps a diagram and its view definition in an RPCODiagCurveChart element. In
 * AddToReport, that element picks its size against the current page, moving to the next page when
 * needed, and then adds itself to the page. GetUIElement later builds a non-interactive chart
 * control of that size, so AddToReport must run before GetUIElement.
 */
using TELVINO.ConTeSt.MiscGUIWPF.Printing;

using System.Printing;
using System.Windows;

using TELVINO.ConTeSt.PlotBaseBO;
using TELVINO.ConTeSt.PlotBaseGUIWPF;

namespace TELVINO.ConTeSt.MtrlCalcGUIWPF.Printing
{
    class ReportPaginator : TELVINO.ConTeSt.MiscGUIWPF.Printing.BaseReportPaginator
    {

        // Constructor
        public ReportPaginator(PrintTicket pt, string title)
            : base(pt, title, "DefaultPage", null)
        {
            IsFullReport = false;
            PageMargin = new Thickness(Cm2Inch96(1.5));

            // The page size comes from the ticket's media size; the nullable casts require the
            // ticket to give both a width and a height.
            pageSize = new Size((double)pt.PageMediaSize.Width, (double)pt.PageMediaSize.Height);
        }

        
        public void AddDiagView(PBCurveDiag diag, PBDiagViewDef view)
        {
            new RPCODiagCurveChart(diag,view).AddToReport(this);
        }
    
    }


    class RPCODiagCurveChart : RPCOAbs
    {
        
        private PBCurveDiag theDiag;
        private PBDiagViewDef theViewDef;

        private bool autoSize = true;
        private double minHeight = 0.0;

               
        private double reqHeight;
        private double reqWidth;

        // own properties
        protected double usedHeight;
        protected double usedWidth;

        public override double UsedHeight
        {
            get { return usedHeight; }
        }

        
        public RPCODiagCurveChart(PBCurveDiag diag, PBDiagViewDef view)
            : base()
        {
            theDiag = diag;
            theViewDef = view;
            
        }

          

        public override void AddToReport(BaseReportPaginator rp)
        {
            // make sure we are within range
            if (autoSize)
            {
                // In auto-size mode the chart fills whatever remains of the current page, so it
                // needs a new page only when less than minHeight is left.
                if (minHeight > rp.CurPage.AvailableHeight)
                    rp.NextPage();



                // make correct height
                usedHeight = rp.CurPage.AvailableHeight;
                usedWidth = rp.CurPage.AvailableWidth;

            }
            else
            {
                // With a fixed size, a new page starts if the requested height does not fit, and
                // both dimensions are then clamped to the page. For example, a requested height of
                // 20 on a fresh page with 15 available gives a used height of 15.
                if (reqHeight > rp.CurPage.AvailableHeight)
                    rp.NextPage();


                usedHeight = reqHeight;
                if (usedHeight > rp.CurPage.AvailableHeight)
                    usedHeight = rp.CurPage.AvailableHeight;

                usedWidth = reqWidth;
                if (usedWidth > rp.CurPage.AvailableWidth)
                    usedWidth = rp.CurPage.AvailableWidth;

            }

            rp.CurPage.Add(this);
        }

        public override UIElement GetUIElement()
        {
            PBUCCurveDiag uic = new PBUCCurveDiag()
            {
                HorizontalAlignment = HorizontalAlignment.Left,
                VerticalAlignment = VerticalAlignment.Top,
                Width = usedWidth,
                Height = usedHeight,
                BorderBrush = System.Windows.Media.Brushes.Black,
                BorderThickness = new Thickness(1.0),
                Interactive = false
            };

            uic.HideChartTitle(); //chart title is printed seperately

            uic.Data = theDiag;
            uic.ViewDef = theViewDef;
            


            return uic;
        }


    }
}

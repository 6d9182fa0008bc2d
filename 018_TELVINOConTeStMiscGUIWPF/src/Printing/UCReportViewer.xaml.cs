/*
 * Shows one page at a time from the BaseReportPaginator in RepPag, scaled to fit the content area.
 * The scrollbar, the page text box and the mouse wheel each change the page. Each path keeps
 * curPage, the one-based page text and the scrollbar value in step, then rebuilds the view through
 * SetupCurPage. Generate, page-size and print commands are turned into bubbling routed events that
 * an enclosing element can handle.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace TELVINO.ConTeSt.MiscGUIWPF.Printing
{
    /// <summary>
    /// Interaction logic for UCReportViewer.xaml
    /// </summary>
    public partial class UCReportViewer : UserControl
    {
        /// <summary>
        /// Null means there is nothing to show; SetupControls and the navigation handlers return
        /// early on it.
        /// </summary>
        private BaseReportPaginator    repPag=null;
        /// <summary>
        /// Zero-based index of the shown page, from 0 to PageCount-1; the text box shows it plus
        /// one.
        /// </summary>
        private int                    curPage;
        /// <summary>
        /// Last one-based page text written by this control, passed by ref to the input validator.
        /// </summary>
        private string                 prevPage;

        /// <summary>
        /// Any assignment, even of the same paginator or null, resets the viewer to page 1 or
        /// clears it.
        /// </summary>
        public BaseReportPaginator RepPag { get { return repPag; } set { repPag = value; SetupControls(); } }

        public UCReportViewer()
        {
            InitializeComponent();

            // Sends each menu item's and button's command to this control, so the Executed
            // handlers below receive it whatever has keyboard focus.
            miGenerate.CommandTarget = this;
            miPageSize.CommandTarget = this;
            miPrint.CommandTarget = this;

            buGenerate.CommandTarget = this;
            buPageSize.CommandTarget = this;
            buPrint.CommandTarget = this;

            miGenerate.Header = MiscNoSer.Xlator.XI("38e88144-92bc-40b8-a732-646506e91fb3","Generera rapport");
            miPageSize.Header = MiscNoSer.Xlator.XI("3b716ee1-2c8c-4176-8d5d-50710d9312f9","Sidstorlek...");
            miPrint.Header = MiscNoSer.Xlator.XI("f5e4a4ab-51ea-446b-b164-4ff2dcdddfd3","Skriv ut...");

            buGenerate.ToolTip = MiscNoSer.Xlator.XI("798e3d11-c73c-46c1-84a3-cd96d248fe19","Generera rapport");
            buPageSize.ToolTip = MiscNoSer.Xlator.XI("e2f34f32-dcd0-4cd1-ba31-9dc87911ebb9","Välj sidstorlek för förhandsvisning...");
            buPrint.ToolTip = MiscNoSer.Xlator.XI("637659ac-6bd9-4b0a-b314-fb9fabe20131","Skriv ut...");

            txPage.Text=MiscNoSer.Xlator.XI("70d97e56-12e0-40d8-a6b0-901f7fdd5b7b","Sida");
            txOf.Text=MiscNoSer.Xlator.XI("e60686ea-16d1-4d0a-baaf-2f491db02516","av");
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            SetupControls();
        }

        private void SetupControls()
        {
            // Without a paginator the view is emptied and the navigation controls are blanked and
            // disabled.
            if (repPag == null)
            {
                ccMain.Content=null;
                sbPages.IsEnabled = false;
                tbxPage.Text = "";
                tbxPage.IsEnabled = false;
                tbxCount.Text = "";
                tbxCount.IsEnabled = false;
                return;
            }

            // The scrollbar range matches page indexes, one page per step; a 5-page report gives 0
            // to 4.
            sbPages.Minimum = 0;
            sbPages.Maximum = repPag.PageCount - 1;
            sbPages.SmallChange = 1;
            sbPages.LargeChange = 1;
            // curPage is set before the scrollbar, so the ValueChanged this may raise sees no
            // change and does not redraw twice.
            sbPages.Value = curPage = 0;
            sbPages.IsEnabled = true;

            tbxCount.Text = repPag.PageCount.ToString();

            tbxPage.Text = prevPage = "1";
            tbxPage.IsEnabled = true;

            tbxCount.IsEnabled = true;

            SetupCurPage();
        }

        private void SetupCurPage()
        {
            if (repPag == null)
                return;

            // The paginator's page content is wrapped in a white, bordered box of paper size, so
            // the page edge shows however little the content fills.
            UserControl me=repPag.GetPageUC(curPage);

            UserControl uc=new UserControl();
            uc.Width  = repPag.PageSize.Width;
            uc.Height = repPag.PageSize.Height;
            uc.Background = Brushes.White;
            uc.BorderBrush = Brushes.Black;
            uc.BorderThickness = new Thickness(1);
            uc.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            uc.VerticalAlignment = System.Windows.VerticalAlignment.Center;

            // The smaller ratio makes the whole page fit, reduced to 95% for a margin. A 400x600
            // area with an 800x1000 page gives ratios 0.6 and 0.5, a scale of 0.475 and a 380x475
            // preview.
            double ratioY=ccMain.ActualHeight/repPag.PageSize.Height;
            double ratioX=ccMain.ActualWidth/repPag.PageSize.Width;
            double ratio = ratioY<ratioX ? ratioY : ratioX;

            uc.Content=me;
            // A LayoutTransform makes layout and centering use the scaled size.
            uc.LayoutTransform = new System.Windows.Media.ScaleTransform(0.95*ratio,0.95*ratio);

            ccMain.Content=uc;
        }
        private void sbPages_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (repPag == null)
                return;

            // Skips values that stay on the current page. This covers the echo when code sets
            // sbPages.Value after updating curPage, and fractional thumb positions that truncate
            // to it (2.6 gives 2).
            if ((int)e.NewValue == curPage)
                return;

            curPage = (int)e.NewValue;
            tbxPage.Text = prevPage = (curPage + 1).ToString();
            SetupCurPage();
        }


        /// <summary>
        /// Only the scale is recomputed on resize, with the same fit rule as SetupCurPage; the page
        /// content is reused.
        /// </summary>
        private void ccMain_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (ccMain.Content == null)
                return;

            double ratioY = ccMain.ActualHeight / repPag.PageSize.Height;
            double ratioX = ccMain.ActualWidth / repPag.PageSize.Width;
            double ratio = ratioY < ratioX ? ratioY : ratioX;

            ((UserControl)ccMain.Content).LayoutTransform = new System.Windows.Media.ScaleTransform(0.95 * ratio, 0.95 * ratio);
        }

        /// <summary>
        /// Bubbles up from this control, so any ancestor can handle the request.
        /// </summary>
        public  static readonly RoutedEvent UCRVGenerateEvent = EventManager.RegisterRoutedEvent("UCRVGenerate",  System.Windows.RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UCReportViewer));
        public event RoutedEventHandler UCRVGenerate
        {
            add { this.AddHandler(UCRVGenerateEvent, value); }
            remove { this.RemoveHandler(UCRVGenerateEvent, value); }
        }

        public static readonly RoutedEvent UCRVPrintEvent = EventManager.RegisterRoutedEvent("UCRVPrint", System.Windows.RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UCReportViewer));
        public event RoutedEventHandler UCRVPrint
        {
            add { this.AddHandler(UCRVPrintEvent, value); }
            remove { this.RemoveHandler(UCRVPrintEvent, value); }
        }


        public static readonly RoutedEvent UCRVPageSizeEvent = EventManager.RegisterRoutedEvent("UCRVPageSize", System.Windows.RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UCReportViewer));
        public event RoutedEventHandler UCRVPageSize
        {
            add { this.AddHandler(UCRVPageSizeEvent, value); }
            remove { this.RemoveHandler(UCRVPageSizeEvent, value); }
        }

        /// <summary>
        /// All three commands are always enabled.
        /// </summary>
        private void Print_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void GenerateReport_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void PageSize_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Each Executed handler raises its matching bubbling event and marks the command handled.
        /// </summary>
        private void Print_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            RoutedEventArgs newEventArgs = new RoutedEventArgs(UCRVPrintEvent, this);
            this.RaiseEvent(newEventArgs);

            e.Handled = true;
        }

        private void GenerateReport_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            RoutedEventArgs newEventArgs = new RoutedEventArgs(UCRVGenerateEvent, this);
            this.RaiseEvent(newEventArgs);

            e.Handled = true;
        }

        private void PageSize_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            RoutedEventArgs newEventArgs = new RoutedEventArgs(UCRVPageSizeEvent, this);
            this.RaiseEvent(newEventArgs);

            e.Handled = true;
        }

        private void tbxPage_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (repPag == null)
                return;
            
            // The lambdas supply the current one-based page and reject numbers above PageCount
            // with a message, otherwise returning null. An accepted number is made zero-based,
            // moved to the scrollbar and redrawn.
            if (!ProcessAndValidate.ProcessAndValidateInput<int>(ref prevPage,  tbxPage,
                                                                () => {return curPage + 1;},
                                                                (x) => { curPage = x - 1; sbPages.Value = curPage; SetupCurPage(); },
                                                                Misc.VariableHandler.PageNumber,
                                                                (x) => { if (x > repPag.PageCount)   return MiscNoSer.Xlator.XI("f71e4d6d-93da-455e-af08-d8c5197b82ae","Sidnumret får inte vara större än antalet sidor"); return null; }))
                e.Handled = true;
        }

        private void MyUC_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (repPag == null)
                return;

            // A forward wheel turn (positive Delta) goes back one page and a backward turn goes
            // forward one; nothing happens at the first or last page.
            if (e.Delta > 0 && curPage > 0)
            {
                curPage--;
                tbxPage.Text = prevPage = (curPage+1).ToString();
                sbPages.Value = curPage;
                SetupCurPage();
            }
            else if (e.Delta < 0 && curPage< repPag.PageCount-1)
            {
                curPage++;
                tbxPage.Text = prevPage = (curPage + 1).ToString();
                sbPages.Value = curPage;
                SetupCurPage();
            }
         }
    }
}

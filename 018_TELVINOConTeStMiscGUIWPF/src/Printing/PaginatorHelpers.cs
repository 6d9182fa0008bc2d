/*
 * Lays out report parts on fixed-size printed pages. Each part measures itself in AddToReport
 * against the current page's free width and height, asks the paginator for a new page when it does
 * not fit, and then joins that page through RPCOPage.Add, which records the page on the part.
 * Later, GetUIElement rebuilds each part's control with the stored width and height, and
 * RPCOPage.GetPageUC stacks those controls into a freshly laid-out page control. Headings get
 * their numbers from NumberChapters, and table-of-contents items read the page number of the
 * heading they point to. An extension method turns a page descriptor's centimetre sizes into a WPF
 * Size.
 */
using TELVINO.ConTeSt.Misc;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace TELVINO.ConTeSt.MiscGUIWPF.Printing
{
    /// <summary>
    /// The paginator passed in must already have PageSize and PageMargin set, because the
    /// constructor lays out a sample page with them to find the usable area.
    /// </summary>
    public class RPCOPage    //Report element container for one printout page
    {
        /// <summary>
        /// Passed to UCRPageBaseAbs.CreatePage both when measuring and when building the printable
        /// page, so both use the same page layout.
        /// </summary>
        private string basePageName;
        /// <summary>
        /// Set once in the constructor from the laid-out SPMain panel and never changed afterwards.
        /// </summary>
        private double pageAreaWidth;
        private double pageAreaHeight;

        public BaseReportPaginator Paginator { get; private set; }

        public List<RPCOAbs> ListParts { get; private set; }
        /// <summary>
        /// Returns null when the page has no parts yet.
        /// </summary>
        public RPCOAbs LastPart
        {
            get
            {
                if (ListParts.Count > 0) { return ListParts[ListParts.Count - 1]; }
                else { return null; }
            }
        }

        public int PageNumber { get; set; }

        public double UsedHeight 
        { 
            get 
            { return ListParts.Sum(x => x.UsedHeight); } 
        }
        /// <summary>
        /// Clamped at zero, so overflowing parts never give a negative value. For example, with an
        /// area of 1000 and parts of 600 and 500, used height is 1100 and this returns 0.
        /// </summary>
        public double AvailableHeight 
        { 
            get 
            {
                return Math.Max(0, pageAreaHeight - UsedHeight);
            } 
        }
        public double AvailableWidth { get { return pageAreaWidth; } }

        /// <summary>
        /// True when the page is empty or when every part on it is KeepWithNext, such as a page
        /// holding only headings.
        /// </summary>
        public bool IsFunctionallyEmpty
        {
            get  {   return !ListParts.Any(x => !x.KeepWithNext);   }
        }
        public bool IsReallyEmpty
        {
            get  {   return ListParts.Count == 0;   }
        }

        /// <summary>
        /// Builds and lays out a throwaway page control only to measure the SPMain panel, and this
        /// control is never shown.
        /// </summary>
        public RPCOPage(BaseReportPaginator rp, string basepagename)
        {
            basePageName = basepagename;
            this.Paginator = rp;
            ListParts = new List<RPCOAbs>();
            UCRPageBaseAbs p = UCRPageBaseAbs.CreatePage(this.basePageName);
            p.Padding = Paginator.PageMargin;
            p.HorizontalAlignment = HorizontalAlignment.Stretch;
            p.VerticalAlignment = VerticalAlignment.Stretch;

            // Measure, Arrange and UpdateLayout must all run before ActualWidth and ActualHeight
            // are read, otherwise those sizes are still zero.
            p.Measure(Paginator.PageSize);
            p.Arrange(new Rect(Paginator.PageSize));
            p.UpdateLayout();
            // Keeps 1% of the measured area free, so parts whose measured sum only just fits are
            // not clipped. A panel 1000 high gives 990 usable.
            pageAreaWidth = p.SPMain.ActualWidth * 0.99;
            pageAreaHeight = p.SPMain.ActualHeight * 0.99;
        }

        /// <summary>
        /// Must be the only way parts join a page, because the table of contents reads part.Page to
        /// find page numbers.
        /// </summary>
        public void Add(RPCOAbs part)
        {
            ListParts.Add(part);
            part.Page = this;
        }

        /// <summary>
        /// Creates a new page control on each call and asks every part for a new element through
        /// GetUIElement, so calling this more than once does not reuse any controls.
        /// </summary>
        public UserControl GetPageUC()
        {
            UCRPageBaseAbs p = UCRPageBaseAbs.CreatePage(this.basePageName);
            p.Padding = Paginator.PageMargin;
            p.HorizontalAlignment = HorizontalAlignment.Stretch;
            p.VerticalAlignment = VerticalAlignment.Stretch;

            // Title, date and page number come from the paginator when the page is rendered, not
            // when it is built.
            p.TitleText = Paginator.Title;
            p.DateTimeText = Paginator.FormatPrintoutDateTime();
            p.PageNumberText = Paginator.FormatPageNumber(this.PageNumber);

            ListParts.ForEach(x =>
            {
                p.SPMain.Children.Add(x.GetUIElement());
            });

            p.Measure(Paginator.PageSize);
            p.Arrange(new Rect(Paginator.PageSize));
            p.UpdateLayout();

            return p;
        }
        public DocumentPage GetDocPage()
        {
            return new DocumentPage(GetPageUC());
        }
        /// <summary>
        /// Appends the parts in the order they were added, without clearing the target list first.
        /// </summary>
        public void CollectParts(List<RPCOAbs> parts)
        {
            parts.AddRange(this.ListParts);
        }
    }



    //SUB CHAPTERS, HEADINGS, TABLE OF CONTENTS

    /// <summary>
    /// Sub chapter - level 2 heading
    /// </summary>
    public class RPCOSubChapter : RPCOAbsHeading
    {
        /// <summary>
        /// Heading text without its number. FullText adds the number prefix when UseNumber is set.
        /// </summary>
        private string Text;

        public int CNumber { get; set; }
        public int SNumber { get; set; }
        public bool UseNumber { get; set; }

        /// <summary>
        /// Measured height and width from AddToReport, which GetUIElement reuses so the rendered
        /// heading takes exactly the space counted during pagination.
        /// </summary>
        private double usedHeight;
        private double usedWidth;

        public override string FullText
        {
            get 
            {
                if (UseNumber)
                { return string.Format("{0}.{1} {2}", CNumber, SNumber, Text); }
                else
                { return Text;}
            }
        }

        public override int HeadingLevel
        {
            get { return 2; }
        }
        public override double UsedHeight { get { return usedHeight; } }
        public override bool KeepWithNext { get { return true; } }


        public RPCOSubChapter(string text, bool usenumber = true)
        {
            this.Text = text;
            this.UseNumber = usenumber;
        }

        /// <summary>
        /// Takes the current chapter number, advances the sub-chapter counter and resets the
        /// level-3 counter. With cn=2 and sn=1 this heading becomes 2.2 and the next sub-sub
        /// chapter starts at 2.2.1. Unnumbered headings leave all counters unchanged.
        /// </summary>
        public override void NumberChapters(ref int cn, ref int sn, ref int s2n)
        {
            if (UseNumber)
            {
                this.CNumber = cn;
                this.SNumber = ++sn;
                s2n = 0;
            }
        }

        /// <summary>
        /// The formatting here must match GetUIElement; otherwise the measured height no longer
        /// matches the rendered height.
        /// </summary>
        public override void AddToReport(BaseReportPaginator rp)
        {
            usedWidth = rp.CurPage.AvailableWidth;
            StackPanel s = new StackPanel() 
            { 
                Width = usedWidth, 
                Orientation = Orientation.Vertical 
            };

            TextBlock tb = new TextBlock();
            tb.Style = null;
            tb.FontSize = 18;
            tb.FontWeight = FontWeights.Bold;
            tb.Padding = new Thickness(0, 2, 0, 2);
            // Three-digit placeholders while the height is measured; Paginate numbers the heading
            // after every part is added, and GetUIElement shows the real numbers.
            this.CNumber = this.SNumber = 300;
            tb.Text = this.FullText;

            tb.HorizontalAlignment = HorizontalAlignment.Left;
            tb.TextAlignment = TextAlignment.Left;
            tb.TextWrapping = TextWrapping.Wrap;
            tb.Width = usedWidth;

            s.Children.Add(tb);
            // Measuring with the page's free height as the limit still reports the text's full
            // wrapped height, which is then compared against that same free height.
            s.Measure(new Size(usedWidth, rp.CurPage.AvailableHeight));
            s.Arrange(new Rect(new Size(usedWidth, rp.CurPage.AvailableHeight)));
            s.UpdateLayout();

            usedHeight = tb.ActualHeight;

            // Moves to a new page only when the heading does not fit. The heading is never split
            // across pages.
            if (usedHeight > rp.CurPage.AvailableHeight) { rp.NextPage(); }

            rp.CurPage.Add(this);
        }
        public override UIElement GetUIElement()
        {
            TextBlock tb = new TextBlock();
            tb.Style = null;
            tb.FontSize = 18;
            tb.FontWeight = FontWeights.Bold;
            tb.Padding = new Thickness(0, 2, 0, 2);
            tb.Text = this.FullText;

            tb.HorizontalAlignment = HorizontalAlignment.Left;
            tb.TextAlignment = TextAlignment.Left;
            tb.TextWrapping = TextWrapping.Wrap;
            tb.Width = usedWidth;
            // Fixing the height to the measured value keeps the page layout the same as the layout
            // that was paginated.
            tb.Height = usedHeight;

            return tb;
        }
    }


    /// <summary>
    /// SubSub chapter - level 3 heading
    /// </summary>
    public class RPCOSubSubChapter : RPCOAbsHeading
    {
        private string Text;

        public int CNumber { get; set; }
        public int SNumber { get; set; }
        public int S2Number { get; set; }
        public bool UseNumber { get; set; }

        private double usedHeight;
        private double usedWidth;

        public override string FullText
        {
            get
            {
                if (UseNumber)
                { return string.Format("{0}.{1}.{2} {3}", this.CNumber, this.SNumber, this.S2Number,this.Text); }
                else
                { return Text; }
            }
        }

        public override int HeadingLevel
        {
            get { return 3; }
        }
        public override double UsedHeight { get { return usedHeight; } }
        public override bool KeepWithNext { get { return true; } }

        public RPCOSubSubChapter(string text, bool usenumber = true)
        {
            this.Text = text;
            this.UseNumber = usenumber;
        }
        /// <summary>
        /// Copies the chapter and sub-chapter numbers unchanged and advances only the level-3
        /// counter. With counters 2 and 2 and s2n=0, this heading becomes 2.2.1.
        /// </summary>
        public override void NumberChapters(ref int cn, ref int sn, ref int s2n)
        {
            if (UseNumber)
            {
                this.CNumber = cn;
                this.SNumber = sn;
                this.S2Number = ++s2n;
            }
        }
        /// <summary>
        /// Same measure-then-place sequence as RPCOSubChapter.AddToReport, with a 14-point font
        /// instead of 18.
        /// </summary>
        public override void AddToReport(BaseReportPaginator rp)
        {
            usedWidth = rp.CurPage.AvailableWidth;
            StackPanel s = new StackPanel()
            {
                Width = usedWidth,
                Orientation = Orientation.Vertical
            };
           
            TextBlock tb = new TextBlock();
            tb.Style = null;
            tb.FontSize = 14;
            tb.FontWeight = FontWeights.Bold;
            tb.Padding = new Thickness(0, 2, 0, 2);
            // Three-digit placeholders while the height is measured; Paginate numbers the heading
            // after every part is added, and GetUIElement shows the real numbers.
            this.CNumber = this.SNumber = this.S2Number = 300;
            tb.Text = this.FullText;

            tb.HorizontalAlignment = HorizontalAlignment.Left;
            tb.TextAlignment = TextAlignment.Left;
            tb.TextWrapping = TextWrapping.Wrap;
            tb.Width = usedWidth;

            s.Children.Add(tb);
            s.Measure(new Size(usedWidth, rp.CurPage.AvailableHeight));
            s.Arrange(new Rect(new Size(usedWidth, rp.CurPage.AvailableHeight)));
            s.UpdateLayout();

            usedHeight = tb.ActualHeight;

            // A heading taller than the free height goes to a new page. It is added there even if
            // it is still taller than a whole page.
            if (usedHeight > rp.CurPage.AvailableHeight) { rp.NextPage(); }

            rp.CurPage.Add(this);
        }
        public override UIElement GetUIElement()
        {
            TextBlock tb = new TextBlock();
            tb.Style = null;
            tb.FontSize = 14;
            tb.FontWeight = FontWeights.Bold;
            tb.Padding = new Thickness(0, 2, 0, 2);
            tb.Text = this.FullText;

            tb.HorizontalAlignment = HorizontalAlignment.Left;
            tb.TextAlignment = TextAlignment.Left;
            tb.TextWrapping = TextWrapping.Wrap;
            tb.Width = usedWidth;
            tb.Height = usedHeight;

            return tb;
        }
    }



    /// <summary>
    /// Wrapped body text, indented by a fixed step per tab level.
    /// </summary>
    public class RPCOTextParagraph : RPCOAbs
    {
        private string Text;
        /// <summary>
        /// Indent level. Each step adds Cm2Inch96(0.5) of left padding, so level 2 adds twice that.
        /// </summary>
        private int TabNumber;

        /// <summary>
        /// A control that is never displayed. It only stores the font weight and foreground set
        /// through the two properties below, which are copied onto every TextBlock built later.
        /// </summary>
        private TextBlock defStyleTB;
        public FontWeight UsedFontWeight 
        {
            get { return defStyleTB.FontWeight; }
            set { defStyleTB.FontWeight = value; }
        }
        public Brush UsedForeground
        {
            get { return defStyleTB.Foreground; }
            set { defStyleTB.Foreground = value; }
        }
        private double usedHeight;
        private double usedWidth;
        public override double UsedHeight { get { return usedHeight; } }

        public RPCOTextParagraph(string text, int tn = 0)
        { 
            this.Text = text; 
            this.TabNumber = tn;
            defStyleTB = new TextBlock();
        }
        /// <summary>
        /// Measures the whole paragraph as one block. A paragraph taller than the free space moves
        /// whole to the next page rather than being split.
        /// </summary>
        public override void AddToReport(BaseReportPaginator rp)
        {
            usedWidth = rp.CurPage.AvailableWidth;
            StackPanel sp = new StackPanel()
            {
                Width = usedWidth,
                Orientation = Orientation.Vertical
            };      

            TextBlock tb = new TextBlock();
            tb.Style = null;
            tb.Text = this.Text;
            tb.Padding = new Thickness(BaseReportPaginator.Cm2Inch96(0.5) * this.TabNumber, 0, 0, 0);
            tb.FontWeight = defStyleTB.FontWeight;
            tb.Foreground = defStyleTB.Foreground;

            tb.HorizontalAlignment = HorizontalAlignment.Left;
            tb.TextAlignment = TextAlignment.Left;
            tb.TextWrapping = TextWrapping.Wrap;
            tb.Width = usedWidth;

            sp.Children.Add(tb);
            sp.Measure(new Size(usedWidth, rp.CurPage.AvailableHeight));
            sp.Arrange(new Rect(new Size(usedWidth, rp.CurPage.AvailableHeight)));
            sp.UpdateLayout();

            usedHeight = tb.ActualHeight;

            if (usedHeight > rp.CurPage.AvailableHeight) { rp.NextPage(); }

            rp.CurPage.Add(this);
        }
        /// <summary>
        /// Unlike the headings, this does not fix Height, so the rendered paragraph takes its
        /// natural height at the stored width.
        /// </summary>
        public override UIElement GetUIElement()
        {
            TextBlock tb = new TextBlock();
            tb.Style = null;
            tb.Text = this.Text;
            tb.Padding = new Thickness(BaseReportPaginator.Cm2Inch96(0.5) * this.TabNumber, 0, 0, 0);
            tb.FontWeight = defStyleTB.FontWeight;
            tb.Foreground = defStyleTB.Foreground;

            tb.HorizontalAlignment = HorizontalAlignment.Left;
            tb.TextAlignment = TextAlignment.Left;
            tb.TextWrapping = TextWrapping.Wrap;
            tb.Width = usedWidth;

            return tb;
        }
    }



    //TABLE OF CONTENTS

    public class RPCOTOCHeading : RPCOAbs
    {
        private string Text;
        private double usedHeight;
        private double usedWidth;
        public override double UsedHeight { get { return usedHeight; } }
        public override bool KeepWithNext { get { return true; } }

        public RPCOTOCHeading(string text) { this.Text = text; }

        /// <summary>
        /// Works on the paginator's table-of-contents pages (CurTOCPage) rather than the body
        /// pages.
        /// </summary>
        public override void AddToReport(BaseReportPaginator rp)
        {
            usedWidth = rp.CurTOCPage.AvailableWidth;
            StackPanel s = new StackPanel()
            {
                Width = usedWidth,
                Orientation = Orientation.Vertical
            };
            
            // Style is not cleared here as it is in the other parts, so any implicit TextBlock
            // style still applies.
            TextBlock tb = new TextBlock();
            
            tb.FontSize = 24;
            tb.FontWeight = FontWeights.Bold;
            tb.Text = this.Text;

            tb.HorizontalAlignment = HorizontalAlignment.Left;
            tb.TextAlignment = TextAlignment.Left;
            tb.TextWrapping = TextWrapping.Wrap;
            tb.Width = usedWidth;

            s.Children.Add(tb);
            s.Measure(new Size(usedWidth, rp.CurTOCPage.AvailableHeight));
            s.Arrange(new Rect(new Size(usedWidth, rp.CurTOCPage.AvailableHeight)));
            s.UpdateLayout();

            usedHeight = tb.ActualHeight;

            // Starts a new table-of-contents page whenever the current one holds any part,
            // whatever the measured height.
            if (!rp.CurTOCPage.IsReallyEmpty) { rp.NextTOCPage(); }

            rp.CurTOCPage.Add(this);
        }
        public override UIElement GetUIElement()
        {
            TextBlock tb = new TextBlock();
            tb.FontSize = 24;
            tb.FontWeight = FontWeights.Bold;
            tb.Text = this.Text;

            tb.HorizontalAlignment = HorizontalAlignment.Left;
            tb.TextAlignment = TextAlignment.Left;
            tb.TextWrapping = TextWrapping.Wrap;
            tb.Width = usedWidth;

            return tb;
        }
    }


    /// <summary>
    /// One table-of-contents line: heading text, a row of dot leaders, and the heading's page
    /// number.
    /// </summary>
    public class RPCOTOCItem : RPCOAbs
    {
        private RPCOAbsHeading theHeading;
        private double usedHeight;
        private double usedWidth;
        public override double UsedHeight { get { return usedHeight; } }
        public RPCOTOCItem(RPCOAbsHeading heading) { this.theHeading = heading; }

        /// <summary>
        /// Font size depends on the heading level: 12 for level 1, 10 for level 2 and 8 for level
        /// 3. Any other level keeps the control's default size.
        /// </summary>
        private void StyleTextBlock(TextBlock tb, bool setmargin)
        {
            switch (theHeading.HeadingLevel)
            {
                case 1: 
                    tb.FontSize = 12;
                    break;
                case 2: 
                    tb.FontSize = 10;
                    break;
                case 3:
                    tb.FontSize = 8;
                    break;
            }

            tb.HorizontalAlignment = HorizontalAlignment.Left;
            tb.TextAlignment = TextAlignment.Left;
            tb.TextWrapping = TextWrapping.NoWrap;
        }

        /// <summary>
        /// Returns count repetitions of " ."; for example, BuildPoints(3) gives " . . .". With
        /// NoWrap, the long leader used below stays on a single line.
        /// </summary>
        public string BuildPoints(int count)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < count; i++)
            {
                sb.Append(" .");
            }
            return sb.ToString();
        }

        /// <summary>
        /// Must run only after the body has been paginated, because it reads theHeading.Page, which
        /// is set when the heading is added to a page.
        /// </summary>
        public override void AddToReport(BaseReportPaginator rp)
        {
            usedWidth = rp.CurTOCPage.AvailableWidth;
            StackPanel s = new StackPanel()
            {
                Width = usedWidth,
                Orientation = Orientation.Vertical
            };

            UCTOCItem tbi = new UCTOCItem();
            StyleTextBlock(tbi.tbHeading, true);
            StyleTextBlock(tbi.tbMiddle, false);
            StyleTextBlock(tbi.tbPageNumber, false);

            tbi.tbHeading.Text = theHeading.FullText;
            tbi.tbMiddle.Text = BuildPoints(200);
            // Adds one to PageNumber for display, so page numbers are stored zero-based. A heading
            // on page index 0 is listed as page 1.
            tbi.tbPageNumber.Text = (theHeading.Page.PageNumber + 1).ToString();
            tbi.HorizontalAlignment = HorizontalAlignment.Stretch;

            s.Children.Add(tbi);

            s.Measure(new Size(usedWidth, rp.CurTOCPage.AvailableHeight));
            s.Arrange(new Rect(new Size(usedWidth, rp.CurTOCPage.AvailableHeight)));
            s.UpdateLayout();

            // Uses the whole item control's height, because all three text blocks share one line.
            usedHeight = tbi.ActualHeight;

            if (usedHeight > rp.CurTOCPage.AvailableHeight) { rp.NextTOCPage(); }

            rp.CurTOCPage.Add(this);
        }
        /// <summary>
        /// Builds the control again from the heading's current text and page, instead of reusing
        /// the one measured in AddToReport.
        /// </summary>
        public override UIElement GetUIElement()
        {
            UCTOCItem tbi = new UCTOCItem();
            StyleTextBlock(tbi.tbHeading, true);
            StyleTextBlock(tbi.tbMiddle, false);
            StyleTextBlock(tbi.tbPageNumber, false);

            tbi.tbHeading.Text = theHeading.FullText;
            tbi.tbMiddle.Text = BuildPoints(200);
            tbi.tbPageNumber.Text = (theHeading.Page.PageNumber + 1).ToString();
            tbi.HorizontalAlignment = HorizontalAlignment.Stretch;

            return tbi;
        }
    }


    /// <summary>
    /// Converts a page descriptor's centimetre dimensions to a WPF Size using Cm2Inch96.
    /// </summary>
    public static class RPTargetPageDescrExtras
    {
        public static Size PageSize(this RPTargetPageDescr pagedescr)
        {
            // Uses the custom width and height when UseCustom is set, and otherwise the dimensions
            // of the selected Page entry.
            if (pagedescr.UseCustom) { return new Size(BaseReportPaginator.Cm2Inch96(pagedescr.CustomWidthCM), BaseReportPaginator.Cm2Inch96(pagedescr.CustomHeightCM)); }
            else { return new Size(BaseReportPaginator.Cm2Inch96(pagedescr.Page.WidthCM), BaseReportPaginator.Cm2Inch96(pagedescr.Page.HeightCM)); }
        }
    }


}

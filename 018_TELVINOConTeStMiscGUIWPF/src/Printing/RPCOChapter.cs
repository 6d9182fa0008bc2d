/*
 * Top-level report heading. AddToReport measures its text at the current page width, starts a new
 * page unless the current one is really empty, and stores itself on that page. Paginate later
 * numbers it through NumberChapters, and GetUIElement renders the text again at the measured size.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace TELVINO.ConTeSt.MiscGUIWPF.Printing
{
    public class RPCOChapter : RPCOAbsHeading
    {
        string Text;
        public int CNumber { get; set; }
        public bool UseNumber { get; set; }

        double usedHeight, usedWidth;

        /// <summary>
        /// With UseNumber set, CNumber 3 and Text "Intro" give "3 Intro"; otherwise the text is
        /// returned alone.
        /// </summary>
        public override string FullText
        {
            get
            {
                if (UseNumber)
                    return String.Format("{0} {1}", CNumber, Text);
                else
                    return Text;
            }
        }

        public override int HeadingLevel
        {
            get { return 1; }
        }

        public override double UsedHeight
        {
            get { return usedHeight; }
        }

        public RPCOChapter(string text, bool usenumber = true)
        {
            Text = text;
            UseNumber = usenumber;
        }

        /// <summary>
        /// An unnumbered chapter leaves all counters untouched. For example, cn 2 and sn 4 give
        /// CNumber 3 and reset sn and s2n to 0, so the next sub chapter is numbered from 1 again.
        /// </summary>
        public override void NumberChapters(ref int cn, ref int sn, ref int s2n)
        {
            if (UseNumber)
            {
                CNumber = ++cn;
                sn = 0;
                s2n = 0;
            }
        }

        public override void AddToReport(BaseReportPaginator rp)
        {
            // Width is fixed from the page that is current at add time and is reused by
            // GetUIElement.
            usedWidth = rp.CurPage.AvailableWidth;

            StackPanel panel = new StackPanel()
            {
                Width = usedWidth,
                Orientation = Orientation.Vertical
            };

            // A three-digit placeholder while the height is measured; Paginate numbers the heading
            // after every part is added.
            CNumber = 300;
            TextBlock textblock = new TextBlock
                {
                    Style = null,
                    FontSize = 24.0,
                    FontWeight = FontWeights.Bold,
                    Padding = new Thickness(0.0, 2.0, 0.0, 2.0),
                    Text = FullText,
                    HorizontalAlignment = System.Windows.HorizontalAlignment.Left,
                    TextAlignment = System.Windows.TextAlignment.Left,
                    TextWrapping = TextWrapping.Wrap,
                    Width = usedWidth
                };

            panel.Children.Add(textblock);

            panel.Measure(new Size(usedWidth, rp.CurPage.AvailableHeight));
            panel.Arrange(new Rect(new Size(usedWidth, rp.CurPage.AvailableHeight)));
            panel.UpdateLayout();

            // The measured TextBlock height becomes UsedHeight for this part.
            usedHeight = textblock.ActualHeight;

            // Chapters begin a page: any content on the current page triggers NextPage, which may
            // also carry keep-with-next parts over to the new page.
            if (!rp.CurPage.IsReallyEmpty)
                rp.NextPage();

            rp.CurPage.Add(this);
        }

        public override UIElement GetUIElement()
        {
            // Uses the same font, padding and wrapping as the measured block, plus the measured
            // width and height, so the output matches the layout. FullText by now carries the
            // number set by NumberChapters.
            return new TextBlock
                {
                    Style = null,
                    FontSize = 24.0,
                    FontWeight = FontWeights.Bold,
                    Padding = new Thickness(0.0, 2.0, 0.0, 2.0),
                    Text = FullText,
                    HorizontalAlignment = System.Windows.HorizontalAlignment.Left,
                    TextAlignment = System.Windows.TextAlignment.Left,
                    TextWrapping = TextWrapping.Wrap,
                    Width = usedWidth,
                    Height = usedHeight
                };
        }
    }
}

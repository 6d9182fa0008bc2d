/*
 * Builds a paged WPF report as a DocumentPaginator. Parts place themselves through AddToReport,
 * using CurPage and CurTOCPage, which are the last entries of two separate page lists, while
 * NextPage and NextTOCPage open new pages. Once everything is added, Paginate trims trailing empty
 * pages, stamps the printout time and assigns page and chapter numbers. GetPage then maps print
 * indexes onto content pages, preceded by a front page and the TOC pages in a full report.
 * Changing PageSize rebuilds both lists through Repaginate and numbers them again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Threading;

namespace TELVINO.ConTeSt.MiscGUIWPF.Printing
{
    using TELVINO.ConTeSt.Misc;
    using TELVINO.ConTeSt.MiscNoSer;
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Documents;
    using System.Windows.Media;

    public class BaseReportPaginator : DocumentPaginator, IBaseReportGenerator
    {
        /// <summary>
        /// TOC pages in print order; each constructor and Repaginate seed it with one blank page so
        /// that CurTOCPage has an entry to return.
        /// </summary>
        List<RPCOPage> listTOCPages = null;
        List<RPCOPage> listPages = null;
        protected Size pageSize;
        protected DateTime printoutDateTime;
        protected RPCOAbsFrontPage frontPage;

        // Convert those awkward cm figures to  measurements Windows
        // Print Engine works with.
        public static double Cm2Inch96(double cm)
        {
            return MeasureCalc.Cm2Inch96(cm);
        }

        public RPCOPage CurTOCPage
        {
            get
            {
                return listTOCPages[listTOCPages.Count - 1];
            }
        }

        public RPCOPage CurPage
        {
            get
            {
                return listPages[listPages.Count - 1];
            }
        }

        public string Title { get; protected set; }
        public bool IsFullReport { get; protected set; }
        public Thickness PageMargin { get; set; }

        /// <summary>
        /// Copied from the static DefPageNumberLong when the paginator is created, so a later
        /// change to the default affects only paginators created afterwards.
        /// </summary>
        protected bool PageNumberLong =  DefPageNumberLong;

        protected string basePageName = "DefaultPage";


        /// <summary>
        /// Print-ticket variant: page size comes from the ticket's media size and IsFullReport is
        /// false. A TOC heading is still built, but PageCount and GetPage leave out TOC pages and
        /// the front page.
        /// </summary>
        public BaseReportPaginator(System.Printing.PrintTicket pt, string title,
                string basepagename, RPCOAbsFrontPage frontpage = null)
        {
            basePageName = basepagename;
            IsFullReport = false;

            Title = title;

            PageMargin = new Thickness(Cm2Inch96(1.5));

            pageSize = new Size((double)pt.PageMediaSize.Width,
                    (double)pt.PageMediaSize.Height);

            listPages = new List<RPCOPage>();
            // Both lists start with one page so CurPage and CurTOCPage are valid before the first
            // part is added; the TOC heading added just below relies on that.
            listPages.Add(new RPCOPage(this, basePageName));

            listTOCPages = new List<RPCOPage>();
            listTOCPages.Add(new RPCOPage(this, basePageName));
            new RPCOTOCHeading(Xlator.XI(
                        "337ce105-f0f6-4265-8d86-2a7d341df547",
                        "Innehållsförteckning")).AddToReport(this);

            frontPage = frontpage;
        }


        /// <summary>
        /// Size variant marks a full report: print page 0 is the front page, followed by the TOC
        /// pages and then the content pages.
        /// </summary>
        public BaseReportPaginator(Size pagesize, string title,
                string basepagename, RPCOAbsFrontPage frontpage = null)
        {
            basePageName = basepagename;
            IsFullReport = true;

            Title = title;

            PageMargin = new Thickness(Cm2Inch96(1.5));

            pageSize = pagesize;

            listPages = new List<RPCOPage>();
            listPages.Add(new RPCOPage(this, basePageName));

            listTOCPages = new List<RPCOPage>();
            listTOCPages.Add(new RPCOPage(this, basePageName));
            new RPCOTOCHeading(Xlator.XI(
                        "bd1c5b1b-97f1-4ec5-a3ab-567b1f8eb6ea",
                        "Innehållsförteckning")).AddToReport(this);

            frontPage = frontpage;
        }

        public void NextPage()
        {
            // Does nothing while the current page holds nothing substantial, so repeated calls do
            // not leave blank pages behind.
            if (!CurPage.IsFunctionallyEmpty)
            {
                RPCOPage prev = listPages[listPages.Count - 1];
                RPCOPage cur = new RPCOPage(this, basePageName);
                listPages.Add(cur);

                // Move any "keepWithNext" parts to the new page.
                while (prev.LastPart != null)
                {
                    // Stops at the first part without KeepWithNext. Inserting at index 0 puts each
                    // moved part before those moved earlier, so a trailing run keeps its order:
                    // parts [A, B(keep), C(keep)] leave A on the old page and give [B, C] to the
                    // new one.
                    if (!prev.LastPart.KeepWithNext)
                        break;
                    cur.ListParts.Insert(0, prev.LastPart);
                    prev.ListParts.Remove(prev.LastPart);
                }
            }
        }

        public void NextTOCPage()
        {
            if (!CurTOCPage.IsFunctionallyEmpty)
                listTOCPages.Add(new RPCOPage(this, basePageName));
        }

        /// <summary>
        /// Collects every part, resets each list to one blank page and lets each part add itself
        /// again, so widths and heights are measured against the current page size. TOC parts are
        /// replayed before content parts. RPCOChapter.AddToReport adds only the chapter, so its TOC
        /// entry comes back only from the replayed TOC parts, not twice.
        /// </summary>
        public void Repaginate()
        {
            List<RPCOAbs> listParts = new List<RPCOAbs>();

            listTOCPages.ForEach(x => x.CollectParts(listParts));
            listTOCPages = new List<RPCOPage>();
            listTOCPages.Add(new RPCOPage(this, basePageName));
            listParts.ForEach(x => x.AddToReport(this));

            listParts.Clear();
            listPages.ForEach(x => x.CollectParts(listParts));
            listPages = new List<RPCOPage>();
            listPages.Add(new RPCOPage(this, basePageName));
            listParts.ForEach(x => x.AddToReport(this));

            Paginate();
        }

        /// <summary>
        /// pn is zero-based and shown one higher; the total is PageCount, which in a full report
        /// includes the front and TOC pages. With 6 pages, FormatPageNumber(3) gives "4 (6)" in the
        /// short form.
        /// </summary>
        public string FormatPageNumber(int pn)
        {
           if (PageNumberLong)
                return String.Format(Xlator.XI(
                        "d73d8734-d210-4c57-a5d9-f191d12594fa",
                        "Sida {0} av {1}"), pn + 1, PageCount);
            else
                return String.Format("{0} ({1})", pn + 1, PageCount);
        }

        public string FormatPrintoutDateTime()
        {
            return VarDefDT.FormatDT(printoutDateTime);
        }

        /// <summary>
        /// Uses the same index mapping as GetPage, but returns the page's user control instead of a
        /// DocumentPage.
        /// </summary>
        public System.Windows.Controls.UserControl GetPageUC(int pageNumber)
        {
            int pn = pageNumber;
            if (IsFullReport)
            {
                if (pn == 0)
                    return frontPage.GetPageUC();

                pn--;

                if (pn < listTOCPages.Count)
                    return listTOCPages[pn].GetPageUC();
                pn -= listTOCPages.Count;
            }

            return listPages[pn].GetPageUC();
        }

        /// <summary>
        /// In a full report, index 0 is the front page, then come the TOC pages, then the content
        /// pages. With two TOC pages, 1 and 2 map to TOC pages 0 and 1, and 3 becomes 3-1-2 = 0,
        /// the first content page.
        /// </summary>
        public override DocumentPage GetPage(int pageNumber)
        {
            int pn = pageNumber;
            if (IsFullReport)
            {
                if (pn == 0)
                    return frontPage.GetDocPage();

                pn--;

                if (pn < listTOCPages.Count)
                    return listTOCPages[pn].GetDocPage();
                pn -= listTOCPages.Count;
            }

            return listPages[pn].GetDocPage();
        }

        /// <summary>
        /// Every page is built before printing starts, so the count is reported as final.
        /// </summary>
        public override bool IsPageCountValid
        {
            get { return true; }
        }

        public override int PageCount
        {
            get
            {
                int pc = 0;
                // The front page and the TOC pages are counted only in a full report.
                if (IsFullReport)
                    pc += listTOCPages.Count + 1;
                pc += listPages.Count;
                return pc;
            }
        }

        public override System.Windows.Size PageSize
        {
            get { return pageSize; }
            set
            {
                // Rebuilding only on a real change avoids a full Repaginate when the same size is
                // set again.
                if (!pageSize.Equals(value))
                {
                    pageSize = value;
                    Repaginate();
                }
            }
        }

        public override IDocumentPaginatorSource Source
        {
            get { return null; }
        }

        /// <summary>
        /// The chapter goes onto the content pages and an RPCOTOCItem onto the TOC. The item
        /// receives the chapter object itself rather than its text.
        /// </summary>
        public void AddChapter(string text, bool usenumber = true)
        {
            RPCOChapter chapter = new RPCOChapter(text, usenumber);
            chapter.AddToReport(this);

            new RPCOTOCItem(chapter).AddToReport(this);
        }

        public void AddSubChapter(string text, bool usenumber = true)
        {
            RPCOSubChapter subChapter = new RPCOSubChapter(text, usenumber);
            subChapter.AddToReport(this);

            new RPCOTOCItem(subChapter).AddToReport(this);
        }

        public void AddSubSubChapter(string text, bool usenumber = true)
        {
            RPCOSubSubChapter subSubChapter = new RPCOSubSubChapter(text, usenumber);
            subSubChapter.AddToReport(this);

            new RPCOTOCItem(subSubChapter).AddToReport(this);
        }

        public void AddParagraph(string text, int tn = 0, bool highlite = false)
        {
            RPCOTextParagraph par = new RPCOTextParagraph(text, tn);
            // Highlighting sets both bold weight and a dark red foreground; tn is passed through
            // to the paragraph unchanged.
            if (highlite)
                par.UsedFontWeight = FontWeights.Bold;
            if (highlite)
                par.UsedForeground = Brushes.DarkRed;

            par.AddToReport(this);
        }

        public void Paginate()
        {
            // Remove empty last pages
            while (listTOCPages.Count > 0 && CurTOCPage.IsReallyEmpty)
                listTOCPages.RemoveAt(listTOCPages.Count - 1);
            // Content pages are trimmed the same way. Both loops check Count first, so a list
            // whose pages are all empty ends up with no pages.
            while (listPages.Count > 0 && CurPage.IsReallyEmpty)
                listPages.RemoveAt(listPages.Count - 1);

            // Set printout date and time
            printoutDateTime = DateTime.Now;

            // TOC pages are first, report pages after any front page
            int pn = 0;
            // In a full report, number 0 is kept for the front page.
            if (IsFullReport)
                pn++;

            // Give page number to all pages first so that page and sum headings
            // can have correct page reference numbers.
            if (IsFullReport)
                listTOCPages.ForEach(p => p.PageNumber = pn++);
            // Without a full report, TOC pages get no number and content pages start at 0.
            listPages.ForEach(p => p.PageNumber = pn++);

            // Number Chapters and sub chapters
            // Note that all sub sub chapters belong to the last sub chapter and will be
            // renumbered for each.
            int cn = 0;
            int sn = 0;
            int s2n = 0;
            // The counters pass by ref through every part of every content page in order, so
            // chapter numbering runs across page breaks, and RPCOChapter.NumberChapters resets sn
            // and s2n. TOC pages are not walked.
            listPages.ForEach(p => p.ListParts.ForEach(
                        pa => pa.NumberChapters(ref cn, ref sn, ref s2n)));
        }

        /// <summary>
        /// Default for PageNumberLong: true gives the translated "page x of y" text, false gives "x
        /// (y)".
        /// </summary>
        public static bool DefPageNumberLong = true;
    }
}

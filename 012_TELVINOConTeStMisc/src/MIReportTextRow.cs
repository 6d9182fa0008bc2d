/*
 * Describes one line of a report: a heading level or paragraph, its text and an indent count, all
 * fixed at construction. The factory methods set the level, and chapters of every depth get zero
 * indent. The RepOut helpers append a paragraph showing a VarDef's name with a value formatted
 * with its unit.
 */
using System;
using System.Collections.Generic;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.Misc
{
    public class MIReportTextRow
    {
        public enum RowTypeEnum
        {
            Chapter = 0,
            SubChapter = 1,
            SubSubChapter = 2,
            TextParagraph = 3
        }
        public RowTypeEnum RowType { get; private set; }
        public string Text { get; private set; }
        public int Tabs { get; private set; }
        public MIReportTextRow(RowTypeEnum rt, string text, int tabs)
        {
            RowType = rt;
            Text = text;
            Tabs = tabs;
        }
        public static MIReportTextRow GetChapter(string text)
        {
            return new MIReportTextRow(RowTypeEnum.Chapter, text, 0);
        }
        public static MIReportTextRow GetSubChapter(string text)
        {
            return new MIReportTextRow(RowTypeEnum.SubChapter, text, 0);
        }
        public static MIReportTextRow GetSubSubChapter(string text)
        {
            return new MIReportTextRow(RowTypeEnum.SubSubChapter, text, 0);
        }
        public static MIReportTextRow GetTextParagraph(string text, int tabs = 0)
        {
            return new MIReportTextRow(RowTypeEnum.TextParagraph, text, tabs);
        }
        /// <summary>
        /// Adds a single "name : value" row at indent curtab to listrows.
        /// </summary>
        public static void RepOut<T>(VarDef<T> vardef, T org, System.Collections.Generic.List<MIReportTextRow> listrows, int curtab)
        {
            listrows.Add(MIReportTextRow.GetTextParagraph(string.Format("{0} : {1}",
                vardef.Name, vardef.FormatWithUnit(org)), curtab));
        }
        public static void RepOut<T>(VarDef<T> vardef, T org, T edited, System.Collections.Generic.List<MIReportTextRow> listrows, int curtab)
        {
            // Values equal by Equals are printed once. Otherwise the row uses the translated
            // format that shows the original and the edited value. For a reference type T, org
            // must not be null, since Equals is called on it.
            if (org.Equals(edited))
            {
                listrows.Add(MIReportTextRow.GetTextParagraph(string.Format("{0} : {1}",
                vardef.Name, vardef.FormatWithUnit(org)), curtab));
            } else listrows.Add(MIReportTextRow.GetTextParagraph(string.Format(Xlator.XI("fe326e90-b97f-4ed4-ba8e-d8c26fa9816f",
                "{0} : {1} ändrad till {2}"),
                vardef.Name, vardef.FormatWithUnit(org), vardef.FormatWithUnit(edited)), curtab));
        }
    }

}

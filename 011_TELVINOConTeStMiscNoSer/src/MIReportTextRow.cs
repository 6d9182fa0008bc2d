/*
 * Builds immutable report rows, each with a heading level or paragraph kind, its text and an
 * indent, through the static factories. The RepOut helpers append a "name : value with unit"
 * paragraph for a VarDef value to a list the caller owns. The two-value form also shows whether an
 * edited value differs from the original.
 */
using System;
using System.Collections.Generic;


namespace TELVINO.ConTeSt.MiscNoSer
{
    public class MIReportTextRow
    {
        public enum RowTypeEnum { Chapter, SubChapter, SubSubChapter, TextParagraph };

        public RowTypeEnum RowType { get; private set; }

        public string Text { get; private set; }

        /// <summary>
        /// Indent level. Only text paragraphs get a nonzero value, because every heading factory
        /// passes 0.
        /// </summary>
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
        /// Appends one paragraph at indent curtab, made of Name, " : ", and the value rendered
        /// through FormatWithUnit.
        /// </summary>
        public static void RepOut<T>(VarDef<T> vardef, T org, List<MIReportTextRow> listrows, int curtab)
        {
            listrows.Add(GetTextParagraph(string.Format("{0} : {1}", vardef.Name, vardef.FormatWithUnit(org)), curtab));
        }

        public static void RepOut<T>(VarDef<T> vardef,T org, T edited, List<MIReportTextRow> listrows, int curtab)
        {            
            // Values that are equal by T's Equals give the same row as the single-value overload.
            // A difference writes one row holding both values through a localized format with
            // three placeholders: name, original and edited.
            if (org.Equals(edited))
            {
                listrows.Add(GetTextParagraph(string.Format("{0} : {1}", vardef.Name, vardef.FormatWithUnit(org)), curtab));
            }
            else
            {
                listrows.Add(GetTextParagraph(string.Format(Xlator.XI("fe326e90-b97f-4ed4-ba8e-d8c26fa9816f", "{0} : {1} ändrad till {2}"), vardef.Name, vardef.FormatWithUnit(org), vardef.FormatWithUnit(edited)), curtab));
            }
        }
    }
}

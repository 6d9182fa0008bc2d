/*
 * Declares report-building operations: chapters at three nesting levels, each optionally numbered,
 * paragraphs taking an int and a highlight flag, and pagination.
 */
using System.IO.Compression;
using System.CodeDom.Compiler;

using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.Misc
{
    public interface IBaseReportGenerator
    {
        void AddChapter(string text, bool usenumber = true);

        void AddSubChapter(string text, bool usenumber = true);

        void AddSubSubChapter(string text, bool usenumber = true);

        void AddParagraph(string text, int tn = 0, bool highlite = false);

        void Paginate();
    }
}

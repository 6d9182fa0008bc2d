using System;
using System.Collections.Generic;
using TELVINO.ConTeSt.StructureGeometry;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.CastingDescription
{
    /// <summary>
    /// För de block som inte ska förbindas med varandra utan ha en kabel
    /// ovanpå sig för kylning skapas en kabelsekvens med dessa block
    /// Denna ska sedan ges till CDCableHandling där beskrivningarna av
    /// t ex olika hastigheter beskrivs.
    /// 
    /// </summary>
    [CanonicalTarget("E80B8348-8F95-4596-8380-DB8C05DD389B", Scope.Whole)]
    public class CDCableSeq
    {
        /// <summary>
        /// Blocken
        /// </summary>
        SGCableSeq cableSeq;
        /// <summary>
        /// Blocken
        /// </summary>
        public SGCableSeq CableSeq
        {
            // Set only by the public constructor and never replaced afterwards.
            get { return cableSeq; }
        }
        /// <summary>
        /// Handtering av kabel
        /// </summary>
        CDCableHandling theHandling;
        /// <summary>
        /// Handtering av kabel
        /// </summary>
        public CDCableHandling Handling
        {
            get { return theHandling; }
            set
            {
                // Assigning here does not call RefManager. A handling that gets replaced stays
                // attached unless DetachHandling was called first.
                theHandling = value;
            }
        }
        /// <summary>
        /// For sake of serializer
        /// </summary>
        /// <param name="ct"></param>
        protected CDCableSeq(CanonicalTargetAttribute ct)
        { }

        /// <summary>
        /// Ctor
        /// </summary>
        /// <param name="seq"></param>
        public CDCableSeq(SGCableSeq seq)
        {
            cableSeq = seq;
        }
        /// <summary>
        /// Collect all possible errors
        /// </summary>
        /// <param name="errors"></param>
        public void CheckForComputation(List<string> errors)
        {
            // A missing handling is the only error reported. The sequence itself is not checked.
            if (Handling == null)
                errors.Add(string.Format("{0} : {1}", CableSeq.Name, Xlator.XI("d2a764ad-2600-42ec-b02b-ea631990a74e", "Kabelhantering ej vald")));
        }
        public void DetachHandling()
        {
            // Releases this sequence's reference held by the handling's RefManager. This is done
            // before the sequence is discarded, so the handling is no longer counted as used by
            // it.
            if (Handling != null)
                Handling.RefManager.Detach(this);
        }
        public override string ToString()
        {
            // Shows the sequence by its name, which is also the report subheading.
            return cableSeq.Name.Name;
        }

        /// <summary>
        /// Get report description
        /// </summary>
        /// <param name="listrows"></param>
        /// <param name="curtab"></param>
        public void GetRepDescr(List<MIReportTextRow> listrows, int curtab)
        {
            listrows.Add(MIReportTextRow.GetSubSubChapter(ToString()));
            cableSeq.GetRepDescr(listrows, curtab);
            // The handling line is left out of the report when none is chosen, and
            // CheckForComputation reports that case separately.
            if (theHandling != null)
                listrows.Add(MIReportTextRow.GetTextParagraph(String.Format(Xlator.XI("70d1385c-a944-4b48-b977-335bc29dc98f", "Kabelhantering: {0}"), theHandling.ToString()), curtab));
        }
    }
}

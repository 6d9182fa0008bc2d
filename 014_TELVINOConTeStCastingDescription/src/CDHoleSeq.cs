/*
 * Pairs a hole sequence from the structure geometry with a cooling pipe description and the
 * CDHoleHandling chosen for it. A handling must be set before computation, and DetachHandling
 * removes this sequence from the handling's list of users.
 */
using System.Collections.Generic;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.StructureGeometry;
using TELVINO.ConTeSt.Materials;
using TELVINO.ConTeSt.MtrlManager;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.CastingDescription
{
	[CanonicalTargetAttribute("1532B2A1-9D0E-4398-959A-6163DC2EF5DC",Scope.Deep)]
	public class CDHoleSeq
	{
		SGHoleSeq holeSeq;
		MMCoolingPipeDescr theCoolingPipe;
		CDHoleHandling theHandling;
		public SGHoleSeq HoleSeq { get => holeSeq; }
		public MMCoolingPipeDescr CoolingPipe { get => theCoolingPipe;
			set => theCoolingPipe = value; }
		public CDHoleHandling Handling { get => theHandling;
			set => theHandling = value; }
		protected CDHoleSeq(CanonicalTargetAttribute ct) { }
		public CDHoleSeq(SGHoleSeq seq)
		{
			// Every sequence starts with a default pipe description, while Handling stays null
			// until one is assigned.
			theCoolingPipe = new MMCoolingPipeDescr();
			holeSeq = seq;
		}
		public void CheckForComputation(List<string> errors)
		{
			if(this.Handling == null)
			{
				errors.Add(string.Format("{0} : {1}",holeSeq.Name,Xlator.XI("a88caec1-eb4d-4008-b449-37687acf9a18","Rörhantering ej valt")));
			}
		}

		public void DetachHandling()
		{
			// Removes only the registration in the handling's RefManager; the Handling property
			// keeps its value.
			if(this.Handling != null)
				this.Handling.RefManager.Detach(this);
		}
		public override string ToString()
		{
			return holeSeq.Name.Name;
		}
		public void GetRepDescr(List<MIReportTextRow> listrows, int curtab)
		{
			listrows.Add(MIReportTextRow.GetSubSubChapter(this.ToString()));
			holeSeq.GetRepDescr(listrows,curtab);
		    listrows.Add(MIReportTextRow.GetTextParagraph(
		        Xlator.XI("20527dab-a1e0-42d0-a9f5-a8ccd8c3d189","Rörtyp"),
		        curtab));
		    this.theCoolingPipe.GetRepDescr(listrows,curtab+1);
		    // The handling's name is reported only when a handling is set.
		    if(theHandling != null)
		        listrows.Add(MIReportTextRow.GetTextParagraph(
		            string.Format(Xlator.XI("22c61594-3840-422c-b4b4-b0d91eb2f13e","Rörhantering: {0}"),
		                          theHandling.ToString()),
		            curtab));
		}
	}
}

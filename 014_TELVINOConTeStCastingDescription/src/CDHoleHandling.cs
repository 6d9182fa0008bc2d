/*
 * Holds a named, shareable schedule and medium temperature for hole sequences. The schedule is
 * either a fixed pair of on and off times or, when OnOffVarying is set, a step function of on/off
 * states over time. Hole sequences using it are tracked in RefManager, CheckForComputation
 * validates whichever schedule is active, and GetRepDescr reports it.
 */
using System.Collections.Generic;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.CastingDescription
{
	[CanonicalTargetAttribute("A462C0FB-35A8-4C72-B535-117E32718F6C",Scope.Deep)]
	public class CDHoleHandling
	{
		public NGName Name {get; private set;}
		public ReferenceManager<CDHoleSeq> RefManager {get;private set;}
		public double MediumTemp {get;set;}
		public RRTimeGO TimeOn {get;set;}
		public RRTimeGO TimeOff {get;set;}
		public bool OnOffVarying { get; set; }
		public ConstFuncOfRRT<bool> OnOffVariation {get;set;}
		protected CDHoleHandling(CanonicalTargetAttribute ct) { }

		public CDHoleHandling(string name)
		{
			this.Name = new NGName(name);
			this.RefManager = new ReferenceManager<CDHoleSeq>();
			this.MediumTemp = 10.0;
			this.TimeOn = new RRTimeGO(0,0,0,0);
			this.TimeOff = new RRTimeGO(0,0,3,0);
            OnOffVarying = false;
            // The varying schedule starts as true, with a change to false added at
            // RRTimeGO(0,0,0,0). It is only consulted when OnOffVarying is set.
            this.OnOffVariation = new ConstFuncOfRRT<bool>(true);
			this.OnOffVariation.AddChange(new RRTimeGO(0,0,0,0), false);
		}
		public virtual void CheckForComputation(List<string> errors)
		{
			// Only the active schedule is checked: the fixed times are ignored while OnOffVarying
			// is set, and the step function is ignored otherwise.
			if(OnOffVarying)
			{
			    if(OnOffVariation.IsBeforeOffset)
			    {
			        errors.Add(string.Format("{0} : {1}",Name,Xlator.X("Händelser före simuleringsstart")));
			    }
			}
			else
			{
			    if(TimeOn.IsBeforeOffset||TimeOff.IsBeforeOffset)
			    {
			        errors.Add(string.Format("{0} : {1}",Name,Xlator.X("Händelser före simuleringsstart")));
			    }
				// Off must come strictly after on. TimeOn and TimeOff both at 5 hours is reported
				// as an error, as is any TimeOff earlier than TimeOn.
				if(TimeOn.RelTotalHours >= TimeOff.RelTotalHours)
				{
					errors.Add(string.Format("{0} : {1}",Name,Xlator.X("Av före eller samtidigt som på")));
				}
			}
		}
		public override string ToString()
		{
			return Name.Name;
		}
		public void GetRepDescr(List<MIReportTextRow> listrows, int curtab)
		{
		    listrows.Add(MIReportTextRow.GetTextParagraph(
		        string.Format(Xlator.XI("95766f8a-1839-4345-b167-3a4b1392bfd2","Mediets temperatur: {0}"), 
		                      VariableHandler.PipeCoolingT.FormatWithUnit(MediumTemp)), 
		        curtab));
		    // Varying mode lists each change point with its time and state; fixed mode lists only
		    // the on and off times.
		    if(OnOffVarying)
		    {
		    	foreach(FuncPointOfRRT<bool> p in OnOffVariation.Data)
		    	{
				    listrows.Add(MIReportTextRow.GetTextParagraph(
				        string.Format("{0} : {1}",
				                      VariableHandler.EventTimeRRT.FormatWithUnit(p.X),
				                      ((p.Y)?(Xlator.XI("a9e6b3d6-d3c8-4dd4-9c07-678cc7cdb9ed","På")):(Xlator.XI("bb94e6d4-2a3d-4ff5-a433-729971f25dd5","Av")))),
				        curtab+1));
		    	}
		    }
		    else
		    {
		    	listrows.Add(MIReportTextRow.GetTextParagraph(string.Format(Xlator.XI("b33c10ce-1bef-4552-afc7-13fe084d57d1","På: {0}"),VariableHandler.EventTimeRRT.FormatWithUnit(TimeOn)),curtab+1));
			    listrows.Add(MIReportTextRow.GetTextParagraph(string.Format(Xlator.XI("9d62b119-0d58-4aef-aae3-ff749b554165","Av: {0}"),VariableHandler.EventTimeRRT.FormatWithUnit(TimeOff)),curtab+1));
		    }
		}
	}
}

/*
 * Holds a heat transfer coefficient given either directly or as a stack of insulation layers.
 * UseLayers picks the source, and the effective value, the display text and the report rows are
 * all derived from it. ResultingHTC combines layers as resistances in series, ToString shows that
 * combined value, and the report lists the layers themselves.
 */
using System;
using System.Collections.Generic;
using System.Text;
using TELVINO.ConTeSt.MtrlManager;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.CastingDescription
{
    [CanonicalTarget("2C2A8ABA-253F-4398-8214-2231CF9F362C", Scope.dataLocaleDMP)]
    public class HTCObject
    {
        public double HTC { get; set; }
        public bool UseLayers { get; set; }
        public List<MMGenInsLayersDescr> Layers { get; set; }
        /// <summary>
        /// With layers, validity only requires at least one layer; the direct HTC is not checked in
        /// that case.
        /// </summary>
        public bool IsValid { get
            {
                if (!UseLayers) return HTC > 0;
                else return Layers.Count > 0;
            }
        }
        protected HTCObject(CanonicalTargetAttribute ct) //Deserialization constructor.
        {
        }
        public HTCObject()
        {
            HTC = 30;
            UseLayers = false;
            Layers=new List<MMGenInsLayersDescr>();
        }
        /// <summary>
        /// Builds a new list and constructs a new MMGenInsLayersDescr from each source layer
        /// instead of adding the source entries themselves.
        /// </summary>
        public HTCObject(HTCObject ho)
        {
            HTC = ho.HTC;
            UseLayers = ho.UseLayers;
            Layers = new List<MMGenInsLayersDescr>();
            ho.Layers.ForEach(x => Layers.Add(new MMGenInsLayersDescr(x)));
        }
        /// <summary>
        /// Layers add as resistances in series: the result is 1 divided by the sum of each layer's
        /// 1/ResultingHTC. For layers of 10 and 40 the sum is 0.1 + 0.025 = 0.125, which gives 8.
        /// With UseLayers on but no layers, the direct HTC is returned.
        /// </summary>
        public virtual double ResultingHTC { get
            {
                if (!UseLayers || Layers.Count==0) return HTC;
                else
                {
                    double sum=0;
                    Layers.ForEach(x => sum+=1/x.EditObj.ResultingHTC);
                    return 1/sum;
                }
            }
        }
        public override string ToString()
        {
            // An invalid object shows only a fixed label.
            if (!this.IsValid) return Xlator.XI("2783f1c4-e4cb-4952-a0ca-851e4e5f2401", "Ogiltig");
            else
            {
                if(this.UseLayers)
                {
                    StringBuilder sb = new StringBuilder();
                    // The layered text shows the combined value in brackets, then the first layer,
                    // then "..." when more layers follow.
                    sb.Append(String.Format("[{0}] ", VariableHandler.HTC.Format(this.ResultingHTC)));
                    sb.Append(this.Layers[0].ToString());
                    if (this.Layers.Count > 1)
                    {
                        sb.Append("...");
                    }
                    return sb.ToString();

                }
                else
                {
                    return VariableHandler.HTC.Format(this.HTC);
                }
            }
        }
        /// <summary>
        /// Layered mode writes a heading and lets each layer add its own rows one level deeper;
        /// direct mode writes the HTC name and value on one row.
        /// </summary>
        public void GetRepDescr(List<MIReportTextRow> listrows, int curtab)
        {
            if (this.UseLayers)
            {
                listrows.Add(MIReportTextRow.GetTextParagraph(Xlator.XI("f7d60ac0-b3a7-4264-8ad0-a50e07b97899", "Isoleringslager:"), curtab));
                this.Layers.ForEach(x => x.GetRepDescr(listrows, curtab + 1));
            }
            else
            {
                listrows.Add(MIReportTextRow.GetTextParagraph(String.Format("{0} : {1}", VariableHandler.HTC.Name, VariableHandler.HTC.FormatWithUnit(HTC)), curtab));
            }
        }
    }
}

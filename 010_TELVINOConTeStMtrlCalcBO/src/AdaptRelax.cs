using System;
using System.Collections.Generic;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.MiscNum;
using TELVINO.ConTeSt.Materials;

namespace TELVINO.ConTeSt.MtrlCalcBO
{
	[Serialization.CanonicalTarget("8417D2CB-94E7-40B5-8394-839B6C0E6384")]
	public class AdaptRelax : ICMMEventHandler
	{
		public double mulfakt;
		[Serialization.CanonicalExclude]
		private const double xymin = -70.0;
		
		[Serialization.CanonicalExclude]
		public Notifies.NotifyNoArgs NotifyInvalidated { get; set; }

		[Serialization.CanonicalExclude]
		private EmodulusParam EMParam;
		[Serialization.CanonicalExclude]
		private AFuncParam A1Param;
		[Serialization.CanonicalExclude]
		private AFuncParam A2Param;

		public Creep ACreep {get; private set;}
		public double t_s { get { return EMParam.TimeS; } }
		public double Delta_t0 { get { return ACreep.DeltaTime0d; } }
		public double Delta_t1 { get { return ACreep.DeltaTime1d; } }
		public double Delta_t2 {get; set; }
		public double Delta_Age0 {get; set; }
		public double t0_age {get; set;}
		public int NumberOfAges {get; set; }
		public int IntervalsPerAgeDecade {get; set; }
		public int NumberOfLoadDecades {get; set; }
		public int IntervalsPerLoadDecade {get; set; }
		public double FirstLoadDuration {get; set; }

		public RelaxData Relax {get; private set;}

		protected AdaptRelax(Serialization.CanonicalTargetAttribute ct) 
		{
			TELVINOReleaseCheck.Control();
		}


		public AdaptRelax(Creep c)
		{
			TELVINOReleaseCheck.Control();
			ACreep = c;
			mulfakt = 1.0e9;
			Delta_t2 = 0;
			t0_age = 0;
			Delta_Age0 = 0.15;
			NumberOfAges = 9;
			IntervalsPerAgeDecade = 2;
			NumberOfLoadDecades = 7; 
			IntervalsPerLoadDecade = 3;
			FirstLoadDuration = 1.0e-3;
		}

		public AdaptRelax(Creep creep, AdaptRelax a)
		{
			ACreep = creep;
			mulfakt = a.mulfakt;
			Delta_t2 = a.Delta_t2;
			t0_age = a.t0_age;
			Delta_Age0 = a.Delta_Age0;
			NumberOfAges = a.NumberOfAges;
			IntervalsPerAgeDecade = a.IntervalsPerAgeDecade;
			NumberOfLoadDecades = a.NumberOfLoadDecades;
			IntervalsPerLoadDecade = a.IntervalsPerLoadDecade;
			FirstLoadDuration = a.FirstLoadDuration;
		}

		public void HandleCMMEvent(CMMEvent e, ICMMEventHandler source)
		{
			if(e.Type == CMMEvent.EventType.CAFuncAdaptChanged)
			{
				InvalidateRes();
			}
			if(source != ACreep)
			{
				ACreep.HandleCMMEvent(e, this);
			}
		}

		// Called from the owner. Should call back for not changing anything!
		public void InvalidateRes()
		{
			Relax = null;
			if(NotifyInvalidated != null) NotifyInvalidated();
			Changed();
		}

		// Called from the owner. Should call back for not changing anything!
		public void Changed()
		{
			if(NotifyInvalidated != null) NotifyInvalidated();
			HandleCMMEvent(new CMMEvent(CMMEvent.EventType.CRelaxAdaptChanged), null);
		}

		public bool SearchNeeded()
		{
			return Relax==null;
		}

		public bool CanSearch(List<string> errlist)
		{
			return ACreep.AValues.Valid(errlist);  
		}

		private double Compliance(double timenow, double timeatload)
		{
			double dtl = timeatload - t_s;
			if(dtl < 0)
				return 0;
			double dr = timenow - timeatload;
			double e28 = EMParam.E(timeatload)*mulfakt;
			if(dr < Delta_t0)
			{
				
				if(!(e28 > 0))
					return 0;
				return 1/e28;
			}
			else if(dr < Delta_t1)
			{
				double a1dtl = A1Param.AMin + (A1Param.AMax-A1Param.AMin)*Math.Exp(-Math.Pow(dtl/A1Param.TimeA, A1Param.Na));
				return 1/e28  +  a1dtl/mulfakt/1000*Math.Log10(dr/Delta_t0);
			}
			else if(dr < Delta_t2 || timeatload > t0_age)
			{
				double a1dtl = A1Param.AMin + (A1Param.AMax-A1Param.AMin)*Math.Exp(-Math.Pow(dtl/A1Param.TimeA, A1Param.Na));
				double a2dtl = A2Param.AMin + (A2Param.AMax-A2Param.AMin)*Math.Exp(-Math.Pow(dtl/A2Param.TimeA, A2Param.Na));
				return 1/e28 + a1dtl/mulfakt/1000*Math.Log10(Delta_t1/Delta_t0) + a2dtl/mulfakt/1000*Math.Log10(dr/Delta_t1);
			}
			else
			{
				double a1dtl = A1Param.AMin + (A1Param.AMax-A1Param.AMin)*Math.Exp(-Math.Pow(dtl/A1Param.TimeA, A1Param.Na));
				double a2dtl = A2Param.AMin + (A2Param.AMax-A2Param.AMin)*Math.Exp(-Math.Pow(dtl/A2Param.TimeA, A2Param.Na));
				double a2dtd = A2Param.AMin + (A2Param.AMax-A2Param.AMin)*Math.Exp(-Math.Pow((t0_age-t_s)/A2Param.TimeA, A2Param.Na));
				
				return 1/e28 +  
					a1dtl/mulfakt/1000*Math.Log10(Delta_t1/Delta_t0) + 
					a2dtl/mulfakt/1000*Math.Log10(Delta_t2/Delta_t1) + 
					a2dtd/mulfakt/1000*Math.Log10(dr/Delta_t2);
			}
		}

		public void Search()
		{
			mulfakt = 1.0;
			EMParam = ACreep.AEmod.GetEmodulusParam();
			A1Param = ACreep.AA1Func.GetAFuncParam();
			A2Param = ACreep.AA2Func.GetAFuncParam();

			double[] ages = new double[NumberOfAges];
			ages[0] = t_s - 0.001;
			double faktor = Math.Pow(10, 1.0/IntervalsPerAgeDecade);
			int tij;
			for(tij=1; tij<NumberOfAges; tij++)
			{
				ages[tij] = ages[tij-1]*faktor;
			}
			ages[0] = t_s + Delta_Age0; 

			// Bestäm kompliansmatrisen
			int nlsla;
			nlsla = (NumberOfLoadDecades*IntervalsPerLoadDecade + 1);
			double[] creeploadduration = new double[nlsla];
			double[] loadage = new double[nlsla];
			faktor = Math.Pow(10, 1.0/IntervalsPerLoadDecade);
			creeploadduration[0] = FirstLoadDuration;
			loadage[0] = 0.0;
			for(tij=1; tij<nlsla; tij++)
			{
				creeploadduration[tij] = creeploadduration[tij-1]*faktor;
				loadage[tij] = Math.Sqrt(creeploadduration[tij]*creeploadduration[tij-1]);
			}

			double[,] compliancematrix = new double[nlsla, NumberOfAges];
			double[,] virtualcompliance = new double[nlsla, NumberOfAges];
			int k, m;
			for(m=0; m<NumberOfAges; m++)
			{
				compliancematrix[0, m] = 1.0/Compliance(creeploadduration[0]+ages[m], ages[m]);
				virtualcompliance[0, m] = compliancematrix[0, m];

				for(k=1; k<nlsla; k++)
				{
					double prod = 0;
					for(int i=0; i<=k; i++)
					{
						prod += compliancematrix[i, m]*Compliance(creeploadduration[k]+ages[m], loadage[i]+ages[m]);
					}
					compliancematrix[k, m] = (1 - prod)/Compliance(creeploadduration[k]+ages[m], loadage[k]+ages[m]);
					virtualcompliance[k, m] = virtualcompliance[k-1, m] + compliancematrix[k, m];
				}
			}

			int ltids = NumberOfLoadDecades+1;
			double[,] bmatrix = new double[ltids, NumberOfAges];
			double[] retladd = new double[ltids];

			retladd[0] = FirstLoadDuration*5.0; 
			for(tij=1; tij<ltids; tij++)
			{
				retladd[tij] = retladd[tij-1]*10;
			}
			retladd[ltids-1] = 1.0e30; // Plus oändligt!

			double[,] tider = new double[ltids, ltids];
			double[] dessmompl = new double[ltids];

			for(int ij=0; ij<NumberOfAges; ij++)
			{
				for(int ldec=0; ldec<ltids; ldec++)
				{
					double exponent;
					for(int idec=0; idec<ltids; idec++)
					{
						exponent = 0;
						for(m=0; m<nlsla; m++)
						{
							double tel = -creeploadduration[m]/retladd[idec] - 
								creeploadduration[m]/retladd[ldec];
							if(tel >= xymin)
							{
								exponent += Math.Exp(tel);
							}
						}
						tider[ldec, idec] = exponent;
					}
					exponent = 0;
					for(m=0; m<nlsla; m++)
					{
						double tel = -creeploadduration[m]/retladd[ldec];
						if(tel >= xymin)
						{
							exponent += virtualcompliance[m, ij]*Math.Exp(tel);
						}
					}
					dessmompl[ldec] = exponent;
				}

				dessmompl = TELVINONum.GaussPartPiv(tider, dessmompl);
				for(tij=0; tij<ltids; tij++) 
				{
					bmatrix[tij, ij] = dessmompl[tij];
				}
			}

			for(tij=0; tij<ltids; tij++) 
			{
				for(int plus=0; plus<NumberOfAges; plus++) 
				{
					bmatrix[tij, plus] /= mulfakt;
				}
			}

			double[] agex1; // Såhär ska det se ut
			agex1 = new double[NumberOfAges+1];
			double[,] taum; // Såhär ska det se ut
			taum = new double[ltids, NumberOfAges+1];

			agex1[0] = t_s - 0.001;
			for(int i=1; i<NumberOfAges+1; i++)
				agex1[i] = ages[i-1];
			for(int ldec=0; ldec<ltids; ldec++)
				taum[ldec, 0] = 0.01;  
			for(int i=1; i<NumberOfAges+1; i++)
			{
				for(int ldec=0; ldec<ltids; ldec++)
				{
					taum[ldec, i] = bmatrix[ldec, i-1];
				}
			}

			Relax = new RelaxData(agex1, retladd, taum);
			Changed();
		}
		
		public bool Valid(List<string> errlist)
		{
			if(Relax == null)
			{
				if(errlist != null)
					errlist.Add(Xlator.XI("5f8956be-1bae-45fb-a3ae-868f3e636261", "Beräkning av relaxationsspektra ej utförd."));
			}
			return (Relax!=null);
		}

		public void GetRes(List<string> ls)
		{
			switch(ACreep.AMix.AMechStructure.UsedMech)
			{
				case ConcreteMixStruct.UsedType.UTCalc:
					if(Relax==null)
					{
						ls.Add(Xlator.XI("56ee390a-a191-4438-9c7f-ae7b3f995746", "Krypning: ej giltig"));
					}
					else
					{
						ls.Add(Xlator.XI("c833ae98-6cc1-453c-81bd-3e506357be78", "Krypning: beräknad"));
						ls.Add(String.Format("TimeZero={0}",VariableHandler.TimeZero.FormatWithUnit(ACreep.AMix.AMatFcc.AdRefFcc.GetRefFccParam().TimeFresh/24.0)));
						Relax.GetStrings(ls);
					}
					break;
				case ConcreteMixStruct.UsedType.UTNotUsed:
					ls.Add(Xlator.XI("d9eebd63-fe59-49d3-b060-502bc4bee00e", "Krypning: ej använd"));
					break;
			}
		}
	}

}


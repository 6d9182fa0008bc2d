/*
 * Holds a named set of numeric material parameters as public settable properties, with defaults
 * assigned in the constructor. Nothing here computes from them, so callers read or overwrite the
 * values directly, and because the class is marked Serializable, every property's backing field is
 * part of its serialized state.
 */
using System;

namespace TELVINO.ConTeSt.Materials
{
    [Serializable]
    public class MDTYoungConcrete2013
    {
        public double Density { get; set; } // kg/m3
        public double HeatCapacitivity { get; set; } // J/K/kg
        public double te0 { get; set; } // dagar
        public double BetaD { get; set; } // =1
        public double ThetaRef { get; set; } // K
        public double Kappa3 { get; set; } 
        public double Wc { get; set; } //J/kg
        public double t1 { get; set; }
        public double Kappa1 { get; set; }
        public double CemCont { get; set; }
        public double S { get; set; } // kg/kg, specifik vattenmängd

        public double teIni { get; set; }
        public double teFin { get; set; }
        public double n_set { get; set; }
        public double nCC28d { get; set; }
        public double FSet { get; set; }
        public double Fcc28d { get; set; }
        public double TempD { get; set; } 
        public double KappaTemp { get; set; }
        public double TimeD { get; set; } 
        public double KappaTime { get; set; }
        public double DMaxDrop28 { get; set; }

        public String Name { get; set; }

        /// <summary>
        /// Assigns a default to every numeric property. Name is not set here and stays null until a
        /// caller assigns it. Where a property carries a unit comment, its default is in that unit:
        /// Density 2350 kg/m3, HeatCapacitivity 1000 J/K/kg, Wc 247e3 J/kg.
        /// </summary>
        public MDTYoungConcrete2013()
        {
            Density = 2350;
            HeatCapacitivity = 1000;
            te0 = 0;
            BetaD = 1;
            ThetaRef = 3150;
            Kappa3 = 0.275;
            Wc = 247e3;
            t1 = 5.87;
            Kappa1 = 2.9;
            CemCont = 470;
            teIni = 3;
            teFin = 6;
            n_set = 3.0;
            FSet = 0.50;
            Fcc28d = 73;
            S = 0.14;
            nCC28d = 0.50;
            DMaxDrop28 = 0;
            TempD = 40;
            KappaTemp = 4;
            TimeD = 24;
            KappaTime = 4;
        }
        
    }

}

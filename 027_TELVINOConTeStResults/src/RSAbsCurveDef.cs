using System;
using TELVINO.ConTeSt.FloatGeometry2D;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.StructureGeometry;

namespace TELVINO.ConTeSt.Results
{
    /// <summary>
    /// Base class of curve definitions. IsValid tells whether the curve can show a given result
    /// type from a given source.
    /// </summary>
    [CanonicalTarget("40F2DEB2-4E97-4444-9BD3-7E30DE8A2B1F", Scope.Product)]
    public abstract class RSAbsCurveDef
    {
        public abstract string Name { get;  }

        public abstract bool IsValid(RSResults res, RSResultValueTypeEnum restype, RSSourceCompTypeEnum sctype);
       
        public abstract RSAbsCurveDef Clone();

        protected RSAbsCurveDef(CanonicalTargetAttribute ct)
        {
        }

        public RSAbsCurveDef()
        {

        }

        public override string ToString()
        {
            return Name;
        }
    }

    [CanonicalTarget("C5868C69-F295-4E4B-B083-0A4A7B2335F3", Scope.Product)]
    public class RSPointCurveDef : RSAbsCurveDef
    {
        private GPoint thePoint;
        public GPoint Point { get { return thePoint; } set { thePoint = value; } }

        protected RSPointCurveDef(CanonicalTargetAttribute ct) : base(ct) { }

        /// <summary>
        /// Copies the point, so later changes to p do not move the curve.
        /// </summary>
        public RSPointCurveDef(GAbsPoint p)
        {
            thePoint = new GPoint(p);
        }

        public override string Name
        {
            get { return Xlator.XI("7f998ba2-c80c-4821-a52e-ed090a4c7704", "Punktvärde i ") + Point.ToString(); }
        }

        public override bool IsValid(RSResults res, RSResultValueTypeEnum restype, RSSourceCompTypeEnum sctype)
        {
            return true;
        }

        public override RSAbsCurveDef Clone()
        {
            return new RSPointCurveDef(Point);
        }
    }

    [CanonicalTarget("73B54D02-D424-4C36-9C36-19EB895EE650", Scope.Product)]
    public class RSChannelCurveDef : RSAbsCurveDef
    {
        private bool useSimulationValue;
        private SGMeasurementChannel theChannel;
        public bool UseSimulationValue { get { return useSimulationValue; } set { useSimulationValue = value; } }
        public SGMeasurementChannel Channel { get { return theChannel; } set { theChannel = value; } }


        protected RSChannelCurveDef(CanonicalTargetAttribute ct) : base(ct) { }

        /// <param name="smoothed">Names usesim too: the simulated curve is the smooth one beside the measured.</param>
        public RSChannelCurveDef(SGMeasurementChannel ch, bool usesim = false, bool? smoothed = null)
        {
            theChannel = ch;
            useSimulationValue = smoothed ?? usesim;
        }
        /// <summary>
        /// In simulation mode, a channel without a position returns a null name, because there is
        /// no place to sample.
        /// </summary>
        public override string Name
        {
            get {
                if (UseSimulationValue)
                {
                    if (theChannel.HasPosition)
                        return string.Format(Xlator.XI("f82bd11d-c311-43b9-b2ec-00e21a746c1c", "Simuleringsvärde för {0} ({1})"), theChannel.Name.Name, theChannel.Position.ToString());
                    else
                        return null;
                }

                if (theChannel.HasPosition)
                    return string.Format(Xlator.XI("4031dd4b-ad49-44c1-83a0-817f719a3076", "Mätvärde för {0} ({1})"), theChannel.Name.Name, theChannel.Position.ToString());
                else
                    return string.Format(Xlator.XI("d2290912-2c6d-40eb-b8d7-7bf8677bfeda", "Mätvärde för {0}"), theChannel.Name.Name);
            }
        }

        /// <summary>
        /// Validity is decided by the results for this channel, value type and source.
        /// </summary>
        public override bool IsValid(RSResults res, RSResultValueTypeEnum restype, RSSourceCompTypeEnum sctype)
        {
            return res.IsValueTypeSupported(theChannel, restype, sctype);
        }

        public override RSAbsCurveDef Clone()
        {
            return new RSChannelCurveDef(Channel, UseSimulationValue);
        }
    }

    [CanonicalTarget("6B6CDE8C-7743-44F3-8C1A-D03D58514E3E", Scope.Product)]
    public abstract class RSAbsMinMaxAveCurveDef : RSAbsCurveDef
    {
        private RSMinMaxAveEnum valueType;
        public RSMinMaxAveEnum ValueType { get { return valueType; } set { valueType = value; } }

        protected RSAbsMinMaxAveCurveDef(CanonicalTargetAttribute ct) : base(ct) { }

        public RSAbsMinMaxAveCurveDef(RSMinMaxAveEnum mma)
        {
            this.valueType = mma;
        }
    }
}

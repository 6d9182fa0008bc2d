using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.StructureGeometry;
using System;

namespace TELVINO.ConTeSt.Results
{
    /// <summary>
    /// Represents RSTriBoolColorMapDiagDef
    /// </summary>
    [CanonicalTarget("7D27E2B9-5675-4E10-82E0-18FEF51ED33F", Scope.Global /* Types compatible with Serializer */)]
    public class RSTriBoolColorMapDiag : RSAbsDiag
    {
        /// <summary>
        /// Stores True string
        /// </summary>
        private string trueName;

        /// <summary>
        /// Stores False string
        /// </summary>
        private string falseName;

        /// <summary>
        /// Stores the Y Geometry Definition
        /// </summary>
        [CanonicalExclude()]
        private VarDefD yDef;

        /// <summary>
        /// Stores the X Geometry Definition
        /// </summary>
        [CanonicalExclude()]
        private VarDefD xDef;

        /// <summary>
        /// Stores ARGB True
        /// </summary>
        private byte[] trueARGB;

        /// <summary>
        /// Stores ARGB False
        /// </summary>
        private byte[] falseARGB;

        /// <summary>
        /// Stores calculated field
        /// </summary>
        private RSFieldBool2D theField;

        /// <summary>
        /// Gets or sets the True string
        /// </summary>
        public string TrueName
        {
            get { return this.trueName; }
            set { this.trueName = value; }
        }

        /// <summary>
        /// Gets or sets the False string
        /// </summary>
        public string FalseName
        {
            get { return this.falseName; }
            set { this.falseName = value; }
        }

        /// <summary>
        /// Gets or sets the Y Geometry Definition
        /// </summary>
        public VarDefD YDef
        {
            // YDef is excluded from serialization, so after loading it is null until the program
            // sets it again.
            get { return this.yDef; }
            set { this.yDef = value; }
        }

        /// <summary>
        /// Gets or sets the X Geometry Definition
        /// </summary>
        public VarDefD XDef
        {
            // XDef is excluded from serialization like YDef and has to be restored by the program
            // after loading.
            get { return this.xDef; }
            set { this.xDef = value; }
        }

        /// <summary>
        /// Gets or sets the ARG True
        /// </summary>
        public byte[] TrueARGB
        {
            // The array is stored as given, so changes the caller makes to it later also change
            // this colour.
            get { return this.trueARGB; }
            set { this.trueARGB = value; }
        }

        /// <summary>
        /// Gets or sets the ARG False
        /// </summary>
        public byte[] FalseARGB
        {
            // The array is stored as given, like TrueARGB; a separate array keeps the false colour
            // separate from the true colour.
            get { return this.falseARGB; }
            set { this.falseARGB = value; }
        }

        /// <summary>
        /// Gets or sets the calculated field
        /// </summary>
        public RSFieldBool2D Field
        {
            // The field is stored by reference; edits through either reference change the same
            // calculated field.
            get { return this.theField; }
            set { this.theField = value; }
        }

        /// <summary>
        /// Gets or sets the geometry
        /// </summary>
        public SGGeometry Geo { get; set; }

        /// <summary>
        /// Gets or sets the casting description.
        /// </summary>
        public CDCastingDescription Descr { get; set; }

        /// <summary>
        /// Gets or sets that only young concrete is visualized.
        /// </summary>
        public bool VisualizeOnlyYoungConcrete { get; set; }

        /// <summary>
        /// Calls the Diag Base Constructor
        /// </summary>
        /// <param name="ct">Diag Type</param>
        protected RSTriBoolColorMapDiag(CanonicalTargetAttribute ct) : base(ct) { }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="diagdef">Parameters</param>
        public RSTriBoolColorMapDiag(RSAbsDiagDef diagdef) : base(diagdef)
        {
        }
    }
}

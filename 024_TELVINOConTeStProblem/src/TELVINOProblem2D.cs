/*
 * Holds one two-dimensional casting problem and keeps its parts consistent. PREnvData records the
 * user, machine, software and local time at creation and again at each computation.
 * TELVINOProblem2D builds geometry, time, casting description, mesh size manager, mesh, results
 * and report in dependency order, then routes every add, delete or edit through the geometry first
 * and passes the outcome on to the description, mesh sizing and results. Computation first
 * collects errors, then builds the mesh if needed, runs the heat computation and finally stamps
 * the compute data. Geometry edits go through SetEditMode, then CommitEdit or RollBackFromEdit.
 */
using System;
using System.Collections.Generic;

using TELVINO.ConTeSt.MiscNoSer;

using TELVINO.ConTeSt.Serialization;

using TELVINO.ConTeSt.CastingDescription; 
using TELVINO.ConTeSt.Report;
using TELVINO.ConTeSt.Results; 
using TELVINO.ConTeSt.Mesh; 
using TELVINO.ConTeSt.StructureGeometry;
using TELVINO.ConTeSt.FloatGeometry2D;
using TELVINO.ConTeSt.HeatComputation;
using TELVINO.ConTeSt.HeatMoistComputation;
using TELVINO.ConTeSt.Materials;
using TELVINO.ConTeSt.GeneralComputation;
using TELVINO.ConTeSt.PLSComputation;
using TELVINO.ConTeSt.Misc;


namespace TELVINO.ConTeSt.Problem
{
    /// <summary>
    /// Sign-off record: the creation fields are filled once by the public constructor, and the
    /// computation fields are overwritten by each Compute call.
    /// </summary>
    [CanonicalTargetAttribute("4A16633B-9E8F-4897-B9D0-2A9914F3F0EB",Scope.AssemblyWide)]
    public class PREnvData
        {
            #region signe off data 
            //-------------------------------------------------------------------------
            string createdByUser;
            string createdWithSW;
            string createdAtMachine;
            /// <summary>
            /// Local time from DateTime.Now, not UTC.
            /// </summary>
            DateTime createdAtDateTime;
            string computedByUser;
            string computedWithSW;
            string computedAtMachine;
            /// <summary>
            /// Stays default(DateTime), like the other computed fields stay null, until Compute has
            /// run once.
            /// </summary>
            DateTime computedAtDateTime;

            public string CreatedByUser
                {
                    get { return createdByUser; }
                }

            public string CreatedWithSW
                {
                    get { return createdWithSW; }
                }

            public string CreatedAtMachine
                {
                    get { return createdAtMachine; }
                }

            public DateTime CreatedAtDateTime
                {
                    get { return createdAtDateTime; }
                }

            public string ComputedByUser
                {
                    get { return computedByUser; }
                }

            public string ComputedWithSW
                {
                    get { return computedWithSW; }
                }

            public string ComputedAtMachine
                {
                    get { return computedAtMachine; }
                }

            public DateTime ComputedAtDateTime
                {
                    get { return computedAtDateTime; }
                }

            //-------------------------------------------------------------------------        
            #endregion

            #region ctor 
            //-------------------------------------------------------------------------

            protected PREnvData( CanonicalTargetAttribute ct ) : base()// satisfies Spargan
                {
                }

            /// <summary>
            /// Captures the creating environment once, so a problem keeps its creation stamp
            /// however often it is recomputed later.
            /// </summary>
            public PREnvData() : base()
                {
                    createdAtDateTime = DateTime.Now;
                    createdAtMachine = System.Environment.MachineName;
                    createdByUser = System.Environment.UserName;
                    // Software text comes from the shared ExecEnvData instance.
                    createdWithSW = ExecEnvData.Instance.ExecAssemblyInfo;
                }

            //-------------------------------------------------------------------------        
            #endregion

            #region public api 

            public void Compute()
                {
                    // Each call replaces the previous stamp; ComputeWithoutFeedback calls this
                    // only after a heat computation has actually run.
                    computedAtDateTime = DateTime.Now;
                    computedAtMachine = System.Environment.MachineName;
                    computedByUser = System.Environment.UserName;
                    computedWithSW = ExecEnvData.Instance.ExecAssemblyInfo;
                }
            #endregion
        }
    /// <summary>
    /// Facade over all parts of one problem; callers should change geometry through its methods, so
    /// that description, mesh sizing and results are updated in the same step.
    /// </summary>
    [CanonicalTargetAttribute("DF090744-5BEB-44BE-A027-A7DDDFB5DA04",Scope.AssemblyWide)]
    public class TELVINOProblem2D
    {
        #region inherited objects and enumerations

        /// <summary>
        /// Explicit values 0 and 1 keep the numeric form of each member fixed.
        /// </summary>
        [CanonicalTargetAttribute("B00FB52F-E8D0-4211-86DD-FF4C8B889995",Scope.AssemblyWide)]
        public enum CrossSectionType { Horizontal = 0, Vertical = 1 }
        #endregion

        #region fields and access

        /// <summary>
        /// Chooses between the heat-moisture and the plain heat computation in GetHeatComp.
        /// </summary>
        public bool IsMoist
            {
                get { return this.Descr.IsMoist; }
            }

        public bool IsPLS
            {
                get { return this.Descr.IsPLS; }
            }

        /// <summary>
        /// Cleared by SetFree; Symmetry returns whatever is stored here, null included.
        /// </summary>
        internal TMSymmetry tmSymmetry;

        private PREnvData envData;

       
        public TMSymmetry Symmetry
            {
                get {  return tmSymmetry; }
            }

        public PREnvData EnvData
            {
                get { return envData; }
            }

        private SGTime theTime;
        public SGTime Time
            {
                get { return theTime; }
            }

        /// <summary>
        /// Both public constructors start with Vertical; only code in the same assembly can change
        /// it.
        /// </summary>
        private CrossSectionType crossSection;
        public CrossSectionType CrossSection
            {
                get { return crossSection; }
                internal set { crossSection = value; }
            }

        /// <summary>
        /// True only for the Vertical cross section.
        /// </summary>
        public bool SupportsFilling
            {
                get { return (this.CrossSection == CrossSectionType.Vertical); }
            }


        /// <summary>
        /// False at construction; SetFree is the only shown member that changes it, and there is no
        /// way back to false.
        /// </summary>
        private bool isFree;
        public bool IsFree
            {
                get { return isFree; }
            }
        /// <summary>
        /// The flag is set before the boundary visibility check, so code that reads IsFree during
        /// that call already sees the free state.
        /// </summary>
        public void SetFree()
            {
                this.isFree = true;
                this.tmSymmetry = null;
                this.Descr.CheckBoundVisibility(true);
            }

        private SGGeometry theGeo;
        public SGGeometry Geo
            { get { return theGeo; } }

        private CDCastingDescription theDescr;
        public CDCastingDescription Descr
            {
                get { return theDescr; }
            }

        private MHSizeManager theMeshSize;
        public MHSizeManager MeshSize
            {
                get { return theMeshSize; }
            }


        private MHMesh theMesh;
        public MHMesh Mesh
            {
                get { return theMesh; }
            }

        private RSResults theResults;
        public RSResults Results
            {
                get { return theResults; }
            }

        private RPReport theReport;
        public RPReport Report
            {
                get { return theReport; }
            }

        /// <summary>
        /// Starts as an empty string and is handed to the report in SynchronizeReport.
        /// </summary>
        private string theNotes;
        public string Notes
            {
                get { return theNotes; }
                set 
                    { 
                        theNotes = value; 
                    }
            }
        /// <summary>
        /// Null until a caller sets it.
        /// </summary>
        private string fileNameBase;
        public string FileNameBase
            {
                get { return fileNameBase; }
                set { fileNameBase = value; }
            }

        /// <summary>
        /// CheckForComputation replaces this list with a new one, so a reference taken earlier
        /// keeps the old errors.
        /// </summary>
        private List<string> theErrors;
        public List<string> Errors
            {
                get { return theErrors; }
            }

        /// <summary>
        /// Edit state belongs to the geometry; the other parts are brought up to date only in
        /// CommitEdit.
        /// </summary>
        public bool IsEditing
            {
                get { return theGeo.IsEditing; }
            }
        public bool HasOnlyMeasurements
            {
                get { return theGeo.HasOnlyMeasurements; }
            }

        public bool HasSimulation
            {
                get { return theGeo.HasSimulation; }
            }
        #endregion

        #region ctors

        /// <summary>
        /// Runs the release check only and leaves every component field null.
        /// </summary>
        protected TELVINOProblem2D( CanonicalTargetAttribute ct ) : base()// satisfies Spargan
            {
                TELVINOReleaseCheck.Control();
            }

        /// <summary>
        /// Construction order matters: each part receives the parts built before it, for example
        /// results need time, geometry, description and mesh. A Measurement template flags both the
        /// geometry and the report.
        /// </summary>
        public TELVINOProblem2D( TemplateDef def, CDSimTypeEnum simtype = CDSimTypeEnum.Temp ) : base()
            {
                TELVINOReleaseCheck.Control();

                envData = new PREnvData();

                this.crossSection = CrossSectionType.Vertical;
                isFree = false;
                theGeo = new SGGeometry( def.Name, (def.Type == TemplateTypeEnum.Measurement));
                theTime = new SGTime();
                theDescr = new CDCastingDescription( theGeo, theTime, simtype);
                theMeshSize = new MHSizeManager( theGeo );
                theMesh = new MHMesh( this.theGeo, this.theDescr, this.theMeshSize );
                theResults = new RSResults( this.theTime, this.theGeo, this.theDescr, this.theMesh );     
                theReport = new RPReport( def.Type == TemplateTypeEnum.Measurement, simtype);
                
                theNotes = "";
            
                theErrors = new List<string>();
            }

        /// <summary>
        /// Same construction as the template version, but with an unnamed geometry and no
        /// measurement flag.
        /// </summary>
        public TELVINOProblem2D(CDSimTypeEnum simtype = CDSimTypeEnum.Temp)  : base()
            {
                TELVINOReleaseCheck.Control();

                envData = new PREnvData();

                this.crossSection = CrossSectionType.Vertical;
                isFree = false;
                theGeo = new SGGeometry( "", false );
                theTime = new SGTime();
                theDescr = new CDCastingDescription( theGeo, theTime, simtype );
                theMeshSize = new MHSizeManager( theGeo );
                theMesh = new MHMesh( this.theGeo, this.theDescr, this.theMeshSize );
                theResults = new RSResults( this.theTime, this.theGeo, this.theDescr, this.theMesh );
                theReport = new RPReport( false, simtype);
               
                theNotes = "";
            
                theErrors = new List<string>();
            }
        #endregion

        #region public api
        /// <summary>
        /// The geometry decides whether the block is created; a null result is returned unchanged
        /// and nothing is propagated. The value d is passed through to the geometry without use
        /// here.
        /// </summary>
        public SGBlock AddBlock( List<GPoint> points, double d = 0.0005 )
            {
                SGBlock lbl = this.Geo.AddBlock( points, d );
                if ( lbl != null )
                    {
                        this.Descr.AddBlock( lbl );
                        this.MeshSize.AddBlock( lbl );
                        this.Results.AddBlock( lbl );
                    }

                return lbl;
            }
        /// <summary>
        /// Same propagation as the GPoint overload, without the extra value.
        /// </summary>
        public SGBlock AddBlock( List<SGPoint> points )
            {
                SGBlock lbl = this.Geo.AddBlock( points );
                if ( lbl != null )
                    {
                        this.Descr.AddBlock( lbl );
                        this.MeshSize.AddBlock( lbl );
                        this.Results.AddBlock( lbl );
                    }

                return lbl;
            }

        /// <summary>
        /// The geometry removes the block first; description and mesh sizing then rebuild
        /// themselves from the geometry, while results remove the block directly.
        /// </summary>
        public void DelBlock( SGBlock block )
            {
                this.Geo.DelBlock( block );
                this.Descr.SyncWithGeo(this.IsFree);
                this.MeshSize.SyncWithGeo();
                this.Results.DelBlock(block);
            }


        /// <summary>
        /// Returns null when the mesh is invalid or heat results are already valid, so the caller
        /// must check for null before running the computation.
        /// </summary>
        public IComputation GetHeatComp()
            {
                if (!this.Mesh.IsValid)
                    return null;
                if (this.Results.IsHeatValid)
                    return null;

                // The moisture variant also receives the start time.
                if ( IsMoist)
                    {
                        return new HMCHeatMoistComp1D(this.Geo, this.Descr, this.Mesh, this.Time.TimeLength, this.Time.StartTime,
                                                                   this.Results);
                    }
                else
                    {
                       return   new HCHeatComp(this.Geo, this.Descr, this.Mesh, this.Time.TimeLength, this.Results);
                    }
            }

        /// <summary>
        /// Needs a valid mesh and valid heat results, and PLS results that are not yet valid; in
        /// every other case it returns null.
        /// </summary>
        public IComputation GetPLSComp()
            {
                if(!this.Mesh.IsValid)
                    return null;
                if(!this.Results.IsHeatValid)
                    return null;
                if ( this.Results.IsPLSValid )
                    return null;

                return new PCPLSComp( this.Geo, this.Descr, this.Mesh, this.Time.TimeLength, this.Results );

            }

        /// <summary>
        /// The geometry creates the sequence, and the description and mesh sizing register the
        /// returned object.
        /// </summary>
        public SGCableSeq AddCableSeq(string name)
            {
                SGCableSeq seq = theGeo.AddCableSeq( name );
                this.Descr.AddCableSeq( seq );
                this.MeshSize.AddCableSeq( seq );

                return seq;
            }
        /// <summary>
        /// Unlike DelBlock, all three parts remove the sequence directly instead of resynchronising
        /// from the geometry.
        /// </summary>
        public void DelCableSeq( SGCableSeq seq )
            {
                theGeo.DelCableSeq( seq );
                this.Descr.DelCableSeq( seq );
                this.MeshSize.DelCableSeq( seq );
            }
        public SGHoleSeq AddHoleSeq( string name )
            {

                SGHoleSeq seq = this.theGeo.AddHoleSeq( name );
                this.Descr.AddHoleSeq( seq );
                this.MeshSize.AddHoleSeq( seq );

                return seq;
            }
        public void DelHoleSeq(SGHoleSeq seq)
            {
                theGeo.DelHoleSeq( seq );
                this.Descr.DelHoleSeq( seq );
                this.MeshSize.DelHoleSeq( seq );
            }

        /// <summary>
        /// The description must register the channel before results are told about it, because
        /// results receive the description's ChannelMapping entry for that channel.
        /// </summary>
        public SGMeasurementChannel AddChannel( SGMeasurementChannel.TypeEnum tp, string givenname= "")
            {
                SGMeasurementChannel chan = this.theGeo.AddChannel( tp);
                this.Descr.AddChannel( chan );
                // An empty givenname still overwrites any given name already set on the channel.
                chan.Name.GivenName = givenname;

                this.Results.AddChannel( this.Descr.ChannelMapping[chan] );

                return chan;

            }
        public SGMeasurementChannel AddChannel(GAbsPoint p, string givenname = "" )
            {
                SGMeasurementChannel chan = this.theGeo.AddChannel( p );
                this.Descr.AddChannel( chan  );
                chan.Name.GivenName = givenname;
                
                this.Results.AddChannel( this.Descr.ChannelMapping[chan] );

                return chan;
            }
        public SGMeasurementChannel AddChannel(string xn, string yn, string givenname = "")
            {
                SGMeasurementChannel chan = this.theGeo.AddChannel( xn,yn );
                this.Descr.AddChannel( chan );
                chan.Name.GivenName = givenname;

                this.Results.AddChannel( this.Descr.ChannelMapping[chan] );

                return chan;
            }
        /// <summary>
        /// A channel whose mapping entry is still referenced is kept, and the call returns without
        /// any signal to the caller.
        /// </summary>
        public void DelChannel(SGMeasurementChannel ch)
            {
                if ( !this.Descr.ChannelMapping[ ch ].RefManager.Unreferenced )
                    return;

                this.theGeo.DelChannel( ch );
                this.Descr.DelChannel( ch );
                this.Results.DelChannel( ch );
            }
        /// <summary>
        /// Results are not touched when a single channel is updated.
        /// </summary>
        public void UpdateChannel(SGMeasurementChannel ch)
            {
                this.theGeo.UpdateChannel( ch );
                this.Descr.UpdateChannel( ch );
            }
        /// <summary>
        /// Passes the free state so that the geometry can place channels for a free problem.
        /// </summary>
        public void UpdateChannels( )
            {
                this.theGeo.UpdateChannels(this.isFree);
                this.Descr.UpdateChannels();
            }


        /// <summary>
        /// As a side effect, sets the global time offset to this problem's start time. Geometry
        /// checks run before description checks, and both append to the same list, which then
        /// becomes Errors.
        /// </summary>
        public List<string> CheckForComputation()
            {
                RRTimeGO.GlobalOffset = this.theTime.StartTime;
                List<string> el = new List<string>();
                theGeo.CheckForComputation( el ); // allgemeine geometrieprüfugen
                theDescr.CheckForComputation( el ); 
                theErrors = el;
                return el;
            }


        /// <summary>
        /// Only the geometry enters edit mode; the other parts keep their state until CommitEdit.
        /// </summary>
        public void SetEditMode()
            {
                this.theGeo.SetEditMode();
            }
        /// <summary>
        /// Description and mesh sizing resynchronise from the committed geometry, and the analysis
        /// runs last so that it sees the synced description.
        /// </summary>
        public void CommitEdit()
            {
                this.theGeo.CommitEdit();
                this.Descr.SyncWithGeo(this.IsFree);
                this.MeshSize.SyncWithGeo();
                this.MeshSize.Analyze( this.theDescr );
            }

        /// <summary>
        /// Only the geometry rolls back, since the other parts were not changed during the edit.
        /// </summary>
        public void RollBackFromEdit()
            {
                this.theGeo.RollBackFromEdit();
            }

        public bool CheckValidityEditMode()
            {
                return this.theGeo.CheckValidityEditMode();
            }
        /// <summary>
        /// The geometry's return value selects a full resynchronisation; otherwise only the filling
        /// is recalculated, boundary visibility is rechecked and mesh sizing is analysed again.
        /// </summary>
        public void UpdateBasePointPositions()
            {
                if(this.theGeo.UpdateBasePointPositions())
                    {
                        this.theDescr.SyncWithGeo(this.IsFree); 
                        this.MeshSize.SyncWithGeo();
                        this.MeshSize.Analyze( this.theDescr );
                    }
                else
                    {
                        this.theDescr.RecalcFilling();
                        this.theDescr.CheckBoundVisibility( this.IsFree);
                        this.MeshSize.Analyze( this.theDescr );
                    }


            }


        /// <summary>
        /// Hands every part, plus the free flag and notes, to the report in one call.
        /// </summary>
        public void SynchronizeReport()
            {
                this.theReport.Synchronize( this.theTime, this.theGeo, this.theDescr, this.theMeshSize, this.theResults, this.isFree, this.theNotes );
            }
         /// <summary>
         /// Runs the chain check, mesh, heat. Example: with no errors, an invalid mesh and no heat
         /// results, it builds the mesh, resets the results for it, runs the heat computation,
         /// stamps EnvData and returns IsHeatValid. PLS is not computed here.
         /// </summary>
         public bool ComputeWithoutFeedback()
            {
                this.CheckForComputation();

                if (this.Errors.Count > 0)
                    return false;

                if ( !this.Mesh.IsValid )
                    {
                        // Passes null as the argument; if the mesh is still invalid afterwards,
                        // false is returned and the results are left as they were.
                        this.Mesh.CreateMesh(null);
                        if ( !this.Mesh.IsValid )
                            return false;

                        this.Results.SetNewMesh();
                    }

                if ( !this.Results.IsHeatValid )
                    {
                        // GetHeatComp cannot return null here, because the mesh is valid at this
                        // point and heat results are not. Both RunComp arguments are null.
                        this.GetHeatComp().RunComp(null, null);
                        // The compute stamp changes only when a heat computation has run in this
                        // call.
                        this.EnvData.Compute();
                    }

                return this.Results.IsHeatValid; 
            }
        #endregion
        
    }
}

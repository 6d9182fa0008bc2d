/*
 * A named geometry point that boundaries attach to. Its coordinates can come from two size-manager
 * variables, and it supports a backup-and-restore edit cycle. Equality is by reference, so points
 * with equal coordinates remain separate objects, while ValueEquals compares coordinates.
 * SetEditMode stores the current X and Y, RollBackFromEdit restores them unless the point was
 * created in edit mode, and CommitEdit simply ends editing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TELVINO.ConTeSt.FloatGeometry2D;

using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;

using TELVINO.ConTeSt.Serialization;


namespace TELVINO.ConTeSt.StructureGeometry
{
    [CanonicalTarget("67CFAEBB-1856-4E73-A59C-CED2E75E25BE", Scope.All)]
    public class SGPoint : GPoint
    {
        private string xPosName;
        private string yPosName;

        
        /// <summary>
        /// Holds the boundaries that reference this point. Attach keeps the list free of
        /// duplicates, and CanDelete refuses while the list is non-empty.
        /// </summary>
        private List<SGBoundary> theBoundaries = new List<SGBoundary>();

        public string XPosName
        {
            get
            {
                return xPosName;
            }
            set { xPosName = value; }
        }

        public string YPosName
        {
            get
            {
                return yPosName;
            }
            set
            {
                yPosName = value;
            }
        }

        public List<SGBoundary> Boundaries
        { 
            get {
                return theBoundaries;
            }
        }

        private NGName theName;

        public NGName Name
        {
            get { return theName; }
        }

        [CanonicalExclude]
        public object Tag { get; set; }

        protected SGPoint(CanonicalTargetAttribute ct)
            : base(ct)
        {
            isEditing = false;
        }

        public SGPoint(GAbsPoint p, string numberedname = "", bool editmode = false)
            : base(p)
        {
            theName = new NGName(numberedname);
            // A point created in edit mode has no saved backup, so CreatedInEditMode makes
            // RollBackFromEdit leave its coordinates alone instead of restoring the unset backup
            // values of 0.
            isEditing = CreatedInEditMode = editmode;
        }

        /// <summary>
        /// The point starts at (0,0). If the manager is null or either name is null, it stays
        /// there.
        /// </summary>
        public SGPoint(string xn, string yn, SGSizeManager sm, string numberedname = "")
            : base(0, 0)
        {
            theName = new NGName(numberedname);
            isEditing = false;
            xPosName = xn;
            yPosName = yn;
            UpdatePosition(sm);
        }

        internal void Attach(SGBoundary b)
        {
            if (!theBoundaries.Contains(b))
            {
                theBoundaries.Add(b);
            }
        }

        internal void Detach(SGBoundary b)
        {
            theBoundaries.Remove(b);
        }

        public bool CanDelete()
        {
            return theBoundaries.Count == 0; 
        }

        public void UpdatePosition(SGSizeManager sm)
        {
            if (sm == null || xPosName == null || yPosName == null)
            {
                return;
            }
            X = sm[XPosName];
            Y = sm[YPosName];
        }

        public bool ValueEquals(GAbsPoint p)
        {
            // Calls GPoint's Equals, bypassing the reference-only override below.
            return base.Equals(p);
        }

        public override bool Equals(object obj)
        {
            return ReferenceEquals(this, obj);
        }

        public override int GetHashCode()
        {
            // A constant hash is consistent with reference equality, since every equal pair shares
            // the same hash.
            return 0;
        }

        [CanonicalExclude]
        public bool isEditing
        {
            get;
            private set;
        }

        [CanonicalExclude]
        public bool CreatedInEditMode
        {
            get;
            private set;
        }

        [CanonicalExclude]
        private double editBackUpX;
        [CanonicalExclude]
        private double editBackUpY;

        public void SetEditMode()
        {
            editBackUpX = X;
            editBackUpY = Y;
            isEditing = true;
            // Clearing CreatedInEditMode means any later rollback restores this backup, even for a
            // point that started in edit mode.
            CreatedInEditMode = false; 
        }

        public void CommitEdit()
        {
            isEditing = false;
        }

        /// <summary>
        /// For example, calling SetEditMode at (1,2), moving to (3,4) and then rolling back returns
        /// the point to (1,2). A point constructed with editmode true that never went through
        /// SetEditMode stays at (3,4).
        /// </summary>
        public void RollBackFromEdit()
        {
            if (!CreatedInEditMode)
            {
                X = editBackUpX;
                Y = editBackUpY;
            }
            isEditing = false;
        }
    }
}

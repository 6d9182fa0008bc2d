/*
 * Keeps a list of distinct references to T. Attach adds an item only if it is not already present,
 * Detach removes it, and Unreferenced is true while the list is empty. RefList exposes the live
 * list read-only, so callers see later changes.
 */
using System;
using System.Collections.Generic;
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.Misc
{
    [CanonicalTarget("72C37AF2-E8B9-442D-AB23-591E8E0C936B", Scope.Session)]
    public class ReferenceManager<T>
    {
        //+=============================================
        //| Fields
        //+=============================================

        private List<T> refList;

        //+=============================================
        //| Properties
        //+=============================================

        public IReadOnlyList<T> RefList { get { return refList; } }

        //+=============================================
        //| Constructor
        //+=============================================

        protected ReferenceManager(CanonicalTargetAttribute ct) { }
        public ReferenceManager()
        {
            // The protected attribute constructor does not create this list, so refList stays null
            // there.
            refList = new List<T>();
        }

        //+=============================================
        //| Public interface
        //+=============================================
        public void Clear()
        {
            refList.Clear();
        }

        public int Count
        {
            get { return refList.Count; }
        }

        public bool Unreferenced
        {
            get { return Count == 0; }
        }

        public void Attach(T r)
        {
            // Contains uses T's equality with a linear scan, so attaching an equal item twice
            // keeps one entry.
            if (!refList.Contains(r))
            {
                refList.Add(r);
            }
        }


        public void Detach(T r)
        {
            // Removes the first equal item, and does nothing if none is found.
            refList.Remove(r);
        }
    }
}

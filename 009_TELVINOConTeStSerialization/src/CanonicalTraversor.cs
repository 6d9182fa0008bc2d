/*
 * Walks a canonical graph depth-first for a migration provider. For a CanonicalObject it calls
 * MigrateBeforeChildren on the object and then up its base chain, visits all children, then calls
 * MigrateAfterChildren from the top of the chain down to the object. A shared set of Ids lets each
 * Id-bearing entity be entered once, which also stops cycles; pairs and enums carry Id -1 and are
 * entered every time they are reached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.Serialization
{
	static class CanonicalTraversor
	{
		public static void Traverse(this CanonicalObject canonicalObject, IMigrationProvider visitor, ICanonicalFactory factory)
		{
			// A fresh visited set per call, so each migration pass walks the whole graph again.
			var visitedIds = new HashSet<int>();
			Traverse(canonicalObject, visitor, visitedIds, factory);
		}

		private static void Traverse(ICanonicalEntity canonicalEntity, IMigrationProvider visitor, HashSet<int> visitedIds, ICanonicalFactory factory)
		{
			if (canonicalEntity == null)
				return;

			// Plain values have no children and are never handed to the visitor.
			if (canonicalEntity is CanonicalValue)
				return;

			if (CheckVisited(canonicalEntity, visitedIds))
				return;

			// The before-callbacks run before the children are collected, so members a provider
			// adds, removes or replaces are what gets traversed.
			TraverseClassHierarchyBottomUp(canonicalEntity, visitor.MigrateBeforeChildren, factory);

			foreach (var child in GetChildren(canonicalEntity))
			{
				Traverse(child, visitor, visitedIds, factory);
			}

			TraverseClassHierarchyTopDown(canonicalEntity, visitor.MigrateAfterChildren, factory);
		}

		private static bool CheckVisited(ICanonicalEntity canonicalEntity, HashSet<int> visitedIds)
		{
			var id = canonicalEntity.Id;
			// Id -1 marks entities without identity; they are never recorded, so a pair reached
			// twice is walked twice.
			if (id == -1)
				return false;

			if (visitedIds.Contains(id))
				return true;

			visitedIds.Add(id);
			return false;
		}

		/// <summary>
		/// Children are copied into a new list, so the visitor may change the original containers
		/// without breaking this enumeration.
		/// </summary>
		private static System.Collections.Generic.ICollection<ICanonicalEntity> GetChildren(ICanonicalEntity canonicalEntity)
		{
			var children = new List<ICanonicalEntity>();

			if (canonicalEntity is CanonicalObject)
			{
				var canonicalObject = (CanonicalObject)canonicalEntity;
				// Base-part members are flattened in ahead of the object's own members; the base
				// object itself is not a child, because the hierarchy callbacks already cover it.
				if (canonicalObject.baseTypeObject != null)
					children.AddRange(GetChildren(canonicalObject.baseTypeObject));

				children.AddRange(canonicalObject.Values);
			}
			else if (canonicalEntity is CanonicalArray)
			{
				children.AddRange((CanonicalArray)canonicalEntity);
			}
			else if (canonicalEntity is CanonicalCollection)
			{
				children.AddRange((CanonicalCollection)canonicalEntity);
			}
			else if (canonicalEntity is CanonicalPair)
			{
				// Both key and value slots become children; a null slot is dropped by Traverse's
				// null check.
				children.AddRange(((CanonicalPair)canonicalEntity).pair);
			}

			return children;
		}

		/// <summary>
		/// Example with a chain Derived then Base: beforeBase runs on Derived first, then on Base.
		/// </summary>
		private static void TraverseClassHierarchyBottomUp(ICanonicalEntity canonicalEntity, Action<CanonicalObject, ICanonicalFactory> beforeBase, ICanonicalFactory factory)
		{
			if (!(canonicalEntity is CanonicalObject))
				return;

			var theObject = (CanonicalObject)canonicalEntity;

			beforeBase(theObject, factory);

			TraverseClassHierarchyBottomUp(theObject.baseTypeObject, beforeBase, factory);
		}

		/// <summary>
		/// The recursion reaches the top of the chain first, so afterBase runs on Base and then on
		/// Derived, the reverse of the bottom-up order.
		/// </summary>
		private static void TraverseClassHierarchyTopDown(ICanonicalEntity canonicalEntity, Action<CanonicalObject, ICanonicalFactory> afterBase, ICanonicalFactory factory)
		{
			if (!(canonicalEntity is CanonicalObject))
				return;

			var theObject = (CanonicalObject)canonicalEntity;

			TraverseClassHierarchyTopDown(theObject.baseTypeObject, afterBase, factory);

			afterBase(theObject, factory);
		}
	}
}

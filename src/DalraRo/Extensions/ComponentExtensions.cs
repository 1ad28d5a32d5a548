/*
 * Extension methods on Component that run Unity's hierarchy lookups but drop any match on the
 * component's own GameObject, and that destroy every component of a type across a whole subtree,
 * returning how many were destroyed.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

namespace DalraRo.Extensions
{
	public static class ComponentExtensions
	{
		public static IEnumerable<T> GetComponentsOnlyInChildren<T>( this Component c, bool includeInactive = false )
		{
			// Unity's children search also returns matches on the object itself, so those matches
			// are collected first and filtered out.
			var baseComponents = c.GetComponents<T>();
			return c.GetComponentsInChildren<T>( includeInactive ).Where( obj => !baseComponents.Contains( obj ) );
		}

		public static IEnumerable<T> GetComponentsOnlyInParents<T>( this Component c, bool includeInactive = false )
		{
			var baseComponents = c.GetComponents<T>();
			return c.GetComponentsInParent<T>( includeInactive ).Where( obj => !baseComponents.Contains( obj ) );
		}

		public static int RemoveComponentsInChildren<T>( this Component c, bool isUsedInEditor = false ) where T : Component
		{
			int i = 0;
			// Passing true includes inactive descendants, so hidden objects are stripped too.
			foreach ( Transform t in c.GetComponentsInChildren<Transform>( true ) )
			{
				var components = t.GetComponents<T>();
				for ( int compIndex = 0; compIndex < components.Length; compIndex++ )
				{
					if ( isUsedInEditor )
					{
						UnityEngine.Object.DestroyImmediate( components[ compIndex ] );
					}
					else
					{
						UnityEngine.Object.Destroy( components[ compIndex ] );
					}
					i++;
				}
			}
			return i;
		}
	}

}

/*
 * GameObject helpers that fetch or add a component, and forward subtree removal to the transform's
 * Component extension.
 */
using UnityEngine;

namespace DalraRo.Extensions
{
	public static class GameObjectExtensions
	{
		public static T GetOrAddComponent<T>( this GameObject go, bool seekChildren = false ) where T : Component
		{
			// With seekChildren, a match on any child, including inactive ones, also counts, so
			// nothing is added to go itself.
			var comp = seekChildren ? go.GetComponentInChildren<T>( true ) : go.GetComponent<T>();
			if ( comp == null )
			{
				comp = go.AddComponent<T>();
			}
			return comp;
		}

		public static int RemoveComponentsInChildren<T>( this GameObject go, bool isUsedInEditor = false ) where T : Component
		{
			return go.transform.RemoveComponentsInChildren<T>( isUsedInEditor );
		}
	}
}

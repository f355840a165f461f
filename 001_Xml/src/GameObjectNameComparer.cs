/*
 * Non-generic comparer that orders Transforms by name; any argument that is not a Transform throws
 * a cast exception.
 */
using System.Collections;
using UnityEngine;

public class GameObjectNameComparer : IComparer
{
	int IComparer.Compare(object x, object y)
	{
		return ((Transform)x).name.CompareTo(((Transform)y).name);
	}
}

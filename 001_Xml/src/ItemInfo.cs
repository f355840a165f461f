/*
 * Holds only an index for a scene object and has no logic.
 */
using UnityEngine;

public class ItemInfo : MonoBehaviour
{
	public int indexId;
}

/*
 * Sits on the parent of a road piece's colliders. A set m_direction marks a slope: GameActor then
 * tilts the mount along the hit collider and speeds the player down hill.
 */
using UnityEngine;

public class SceneItem : MonoBehaviour
{
    public Transform m_direction;
}

/*
 * Marks a large shielded robot enemy: KillMonsterController puts its head mark higher.
 */
using UnityEngine;

public class RobotShield : MonoBehaviour
{
}

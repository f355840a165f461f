/*
 * Marks a green box among the Monster-layer objects: breaking it gives no score and no kill
 * feedback (NormalEnemyController.OnHit).
 */
using UnityEngine;

public class GreenBox : MonoBehaviour
{
}

/*
 * Per-panel flags shared by UI panels, plus a non-serialized Animator.
 */
using System;
using UnityEngine;

public class UIPanelBase : MonoBehaviour
{
	public bool isNeedRoleInfoPanel;

	public bool isLimbPanel;

	public bool needDestroy;

	[NonSerialized]
	public Animator animPanel;
}

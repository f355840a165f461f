/*
 * Serializable camera settings (rotation, position offset, field of view and damping values) that
 * Unity can show in the inspector.
 */
using UnityEngine;

[System.Serializable]
public class CameraInfo
{
	public Vector3 euler = new Vector3 (0.0f, 270.0f, 0.0f);
	public Vector3 offset = new Vector3 (8.0f, 2.55f, 3.0f);
	public float viewField = 60;
	public float offsetDamp = 1;
	public float viewFieldDamp = 1;

}

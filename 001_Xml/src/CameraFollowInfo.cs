/*
 * Close-follow settings for CameraFollow.KeepCloseFollow: the camera's offset to the player, its
 * field of view and the damping of the move toward them.
 */
using UnityEngine;

public class CameraFollowInfo
{
    public Vector3 offset;
    public float viewField;
    public float damp;

    public CameraFollowInfo(Vector3 offset, float viewField, float damp)
    {
        this.offset = offset;
        this.viewField = viewField;
        this.damp = damp;
    }
}

/*
 * Stand-in for the BlurBehind camera image effect (outside code). On a device it blurs what the
 * camera sees behind the UI; here nothing is rendered, so it only keeps the shader BlurMgr hands
 * it and is switched on and off through enabled like any component.
 */
using UnityEngine;

public class BlurBehind : MonoBehaviour
{
    public Shader blurShader;

    /// <summary>
    /// Sets the screen area the next blur covers; with no rendering there is nothing to set.
    /// </summary>
    public static void SetViewport()
    {
    }
}

/*
 * Scrolls the shared material's texture offset along X or Y and wraps it back to 0 once it passes
 * 1. isNeedUpdate picks whether the step runs per frame in Update or per physics step in
 * FixedUpdate.
 */
using UnityEngine;

public class BGImgMove : MonoBehaviour
{
    public enum AxisType
    {
        X,
        Y
    }
    public bool isNeedUpdate;
    private Material myMaterial;
    public AxisType axisType;
    private float offsetValue;
    public float increaseSpeed = 5.0f;

    void Start()
    {
        myMaterial = GetComponent<MeshRenderer>().sharedMaterial;
        // Resets the offset of the shared material, which affects every renderer that uses it.
        myMaterial.mainTextureOffset = Vector2.zero;
    }

    void Update()
    {
        if (isNeedUpdate)
        {
            offsetValue += increaseSpeed * Time.deltaTime;
            // At the default speed of 5, the offset passes 1 and wraps about every 0.2 seconds.
            if (offsetValue > 1.0f)
            {
                offsetValue = 0.0f;
            }

            if (axisType == AxisType.X)
            {
                myMaterial.mainTextureOffset = new Vector2(offsetValue, 0);
            }
            else
            {
                myMaterial.mainTextureOffset = new Vector2(0, offsetValue);
            }
        }
    }

    /// <summary>
    /// Runs only when isNeedUpdate is false; inside FixedUpdate, Time.deltaTime returns the fixed
    /// timestep, so speed stays in units per second.
    /// </summary>
    void FixedUpdate()
    {
        if (!isNeedUpdate)
        {
            offsetValue += increaseSpeed * Time.deltaTime;
            if (offsetValue > 1.0f)
            {
                offsetValue = 0.0f;
            }

            if (axisType == AxisType.X)
            {
                myMaterial.mainTextureOffset = new Vector2(offsetValue, 0);
            }
            else
            {
                myMaterial.mainTextureOffset = new Vector2(0, offsetValue);
            }
        }
    }
}

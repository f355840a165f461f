/*
 * Scrolls the texture offset of the renderer's shared material along one axis while the object is
 * visible. Because the material is shared, every renderer using it scrolls as well.
 */
using UnityEngine;

public class AutoSpring : MonoBehaviour
{
    public SpringAxis axis = SpringAxis.y;
    public float speed = 0.5f;
    public float rectX;
    /// <summary>
    /// Driven by the visibility callbacks; Update does nothing while the object is not visible.
    /// </summary>
    private bool isActive;

    private Material myMaterial;

    void Awake()
    {
        if (GetComponent<MeshRenderer>() == null)
        {
            gameObject.AddComponent<MeshRenderer>();

            myMaterial = GetComponent<MeshRenderer>().sharedMaterial;
        }
        else
        {
            myMaterial = GetComponent<MeshRenderer>().sharedMaterial;
        }
    }

    void OnBecameVisible()
    {
        isActive = true;
        // Resets the offset on becoming visible, but rectX keeps its value, so the next Update
        // puts the offset back at rectX.
        myMaterial.mainTextureOffset = new Vector2(0, 0);
    }

    void OnBecameInvisible()
    {
        isActive = false;
    }

    void Update()
    {
        if (!isActive)
        {
            return;
        }

        rectX += speed * Time.deltaTime;

        // rectX wraps to 0 past ±5; at speed 0.5 that takes 10 seconds.
        if (rectX > 5.0f)
        {
            rectX = 0;
        }

        if (rectX < -5.0f)
        {
            rectX = 0;
        }

        if (axis == SpringAxis.y)
        {
            myMaterial.mainTextureOffset = new Vector2(0, rectX);
        }
        else if (axis == SpringAxis.x)
        {
            myMaterial.mainTextureOffset = new Vector2(rectX, 0);
        }
    }
}

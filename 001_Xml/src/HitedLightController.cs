/*
 * Flashes every child skinned mesh when hit. SetHitedLight switches their shader to an additive
 * particle shader and starts the tint alpha at originAlphaValue. FixedUpdate then fades that alpha
 * and reapplies the tint each step, and ResetColor restores an unlit texture shader once the alpha
 * reaches zero.
 */
using UnityEngine;
using System.Collections.Generic;

public class HitedLightController : MonoBehaviour
{
    List<SkinnedMeshRenderer> meshRender = new List<SkinnedMeshRenderer>();
    public int originAlphaValue = 120;
    float tempalpha = 0;
    bool isHited = false;

    void Start()
    {
        // Renderers are gathered once in Start, so renderers added later are never flashed.
        SkinnedMeshRenderer[] meshRenders = GetComponentsInChildren<SkinnedMeshRenderer>();
        for (int i = 0; i < meshRenders.Length; i++)
        {
            if (!meshRender.Contains(meshRenders[i]))
            {
                meshRender.Add(meshRenders[i]);
            }
        }
    }

    void FixedUpdate()
    {
        if (isHited)
        {
            // Fades by 500 units per second on a 0–255 scale, so the default 120 lasts about 0.24
            // s.
            tempalpha -= Time.deltaTime * 500;
            SetChangeColor();

            if (tempalpha <= 0)
            {
                ResetColor();
            }
        }
    }

    public void SetHitedLight()
    {
        isHited = true;
        tempalpha = originAlphaValue;
        for (int i = 0; i < meshRender.Count; i++)
        {
            meshRender[i].material.shader = Shader.Find("Particles/Additive");
        }
    }

    public void SetChangeColor()
    {
        for (int i = 0; i < meshRender.Count; i++)
        {
            // Alpha is divided by 255, so 120 becomes about 0.47 in the tint color.
            meshRender[i].material.SetColor("_TintColor", new Color(1, 1, 1, tempalpha / 255));
        }
    }

    public void ResetColor()
    {
        isHited = false;
        for (int i = 0; i < meshRender.Count; i++)
        {
            meshRender[i].material.shader = Shader.Find("Unlit/Texture");
        }
    }
}

/*
 * Ties the blur to this object's visibility: when its renderer becomes visible, the CameraMgr
 * camera is blurred, and the blur is closed when the renderer leaves view.
 */
using System.Collections.Generic;
using UnityEngine;

public class BlurUI : MonoBehaviour
{

    void Start()
    {
    }

    void OnBecameVisible()
    {
        List<Camera> blurCameras = new List<Camera>();
        blurCameras.Add(CameraMgr.instance.myCamera.GetComponent<Camera>());
        BlurMgr.Instance.SetBlurCameras(blurCameras);
        BlurMgr.Instance.ShowBlurEffect();
    }
    void OnBecameInvisible()
    {
        BlurMgr.Instance.CloseBlurEffect();
    }

    // Update is called once per frame
    void Update()
    {
   
    }
}

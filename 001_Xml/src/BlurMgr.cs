/*
 * Keeps one persistent manager that turns a blur-behind effect on for a chosen set of cameras and
 * off again. Callers first hand over the cameras with SetBlurCameras and then call ShowBlurEffect,
 * which reuses or adds a BlurBehind on each camera and remembers it. CloseBlurEffect only disables
 * the remembered components, so the next ShowBlurEffect re-enables them instead of adding new
 * ones.
 */
using UnityEngine;
using System.Collections.Generic;

public class BlurMgr : MonoBehaviour
{
    private List<BlurBehind> _cameraBlurBehinds;
    private List<Camera> _blurCameras;
    public Material _blurMaterial;
    public Shader _blurShader;


    /// <summary>
    /// Set by the first Awake to run; later copies leave it unchanged.
    /// </summary>
    private static BlurMgr _instance;
    private void Awake()
    {
        DontDestroyOnLoad(this);
        if (_instance == null)
        {
            _instance = this;
        }

        _cameraBlurBehinds = new List<BlurBehind>();
        _blurCameras = new List<Camera>();
    }
    public static BlurMgr Instance
    {
        get
        {
            if(_instance == null)
            {
                // Falls back to a scene search and then to instantiating the Resources prefab; the
                // created object is not assigned here, so _instance is filled only when that
                // object's Awake runs.
                _instance = GameObject.FindObjectOfType(typeof(BlurMgr)) as BlurMgr;
                if (_instance == null)
                {
                    Instantiate(Resources.Load("Prefabs/BlurMgr"));
                }
            }
            return _instance;
        }
        
    }
    public void SetBlurCameras(List<Camera> cameras)
    {
        _blurCameras = cameras;
    }
    public void ShowBlurEffect()
    {
        // Drops components from the previous call so that CloseBlurEffect only disables those of
        // the current cameras.
        _cameraBlurBehinds.Clear();
        for (int i=0;i< _blurCameras.Count;i++)
        {
            BlurBehind behind = _blurCameras[i].GetComponent<BlurBehind>();
            if(behind  == null)
            {
                BlurBehind.SetViewport();
                behind = _blurCameras[i].gameObject.AddComponent<BlurBehind>();
                behind.blurShader = _blurShader;
            }
            else
            {
                behind.enabled = true;
            }
            _cameraBlurBehinds.Add(behind);
        }
    }
    public void CloseBlurEffect()
    {
        for (int i = 0; i < _cameraBlurBehinds.Count; i++)
        {
            _cameraBlurBehinds[i].enabled = false;
        }

    }
}

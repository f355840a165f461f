/*
 * Shows an IMGUI purchase confirmation dialog during desk testing. Show builds a GameObject under
 * the scene's "Canvas" with a half-transparent Image backdrop and adds this component. Adding the
 * component runs Awake, which sets instance, so the ShowPage call just after it works. OnGUI draws
 * the title and two buttons once ShowPage has run. Either button reports false or true to the
 * callback and destroys the object, so the next Show builds a new one.
 */
using UnityEngine;
using System;

internal class LTestPayConfirm : MonoBehaviour
{
    /// <summary>
    /// After Destroy, Unity's overloaded null comparison treats this reference as null, which makes
    /// Show rebuild the dialog.
    /// </summary>
    static LTestPayConfirm instance;
    void Awake()
    {
        instance = this;
    }
    public static void Show(string text, Action<bool> onCallback)
    {
        if (instance == null)
        {
            GameObject gameObj = new GameObject("计费确认框");
            // A GameObject named "Canvas" must exist; otherwise Find returns null and this line
            // throws.
            gameObj.transform.parent = GameObject.Find("Canvas").transform;
            UnityEngine.UI.Image background = gameObj.AddComponent<UnityEngine.UI.Image>();
             background.GetComponent<RectTransform>().SetAsLastSibling();
            // Multiplying halves every channel including alpha, which gives a half-transparent
            // gray.
            background.color = Color.white * 0.5019608f;
            RectTransform rect = background.GetComponent<RectTransform>();
            rect.anchoredPosition = new Vector2(0.5f, 0.5f);
            gameObj.transform.localPosition = new Vector3(0, 0, -3000);

            gameObj.AddComponent<LTestPayConfirm>();
        }
        instance.ShowPage(text, onCallback);
    }
    string title = "";
    Action<bool> OnChooseResult = null;
    private void ShowPage(string text, Action<bool> onCallback)
    {
        title = text;
        OnChooseResult = onCallback;
        // Nothing is drawn until text and callback are set. A second Show while the dialog is open
        // replaces both.
        inited = true;
    }
    bool inited = false;
    void OnGUI()
    {
        if (!inited) return;
        GUI.color = Color.white;

        // On a 1920x1080 screen, the area starts at (640, 432) and measures 960x216.
        GUILayout.BeginArea(new Rect(Screen.width / 3, Screen.height / 5 * 2, Screen.width / 2, Screen.height / 5));
        {
            GUILayout.Label(title, GUILayout.Width(Screen.width / 2), GUILayout.Height(Screen.height / 10));
            GUILayout.BeginHorizontal();
            if (GUILayout.Button("取消", GUILayout.Width(Screen.width / 5), GUILayout.Height(Screen.height / 20)))
            {
                if (OnChooseResult != null)
                {
                    OnChooseResult(false);
                }
                Destroy(gameObject);
            }
            GUILayout.Space(20);
            if (GUILayout.Button("确认", GUILayout.Width(Screen.width / 5), GUILayout.Height(Screen.height / 20)))
            {
                if (OnChooseResult != null)
                {
                    OnChooseResult(true);
                }
                Destroy(gameObject);
            }
            GUILayout.EndHorizontal();
        }
        GUILayout.EndArea();
    }
}

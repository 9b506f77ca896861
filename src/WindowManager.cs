using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Makes each window once from its prefab under UIRoot and opens it again on demand.
/// </summary>
public class WindowManager : MonoBehaviour
{
    public static WindowManager Instance;

    private Dictionary<WindowName, WindowBase> m_Windows = new Dictionary<WindowName, WindowBase>();

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Opens the window, making it from the prefab of that name the first time.
    /// </summary>
    public T OpenWindow<T>(WindowName name) where T : WindowBase
    {
        T tWindow = GetWindow<T>(name);
        if (tWindow == null)
        {
            GameObject tPrefab = AssetBundleManager.Instance.LoadAsset<GameObject>(AssetBundleNames.prefabs, name.ToString());
            GameObject tGo = Instantiate(tPrefab, UIRoot.Instance.transform);
            tGo.name = name.ToString();
            tGo.SetActive(true);
            tWindow = tGo.GetComponent<T>();
            // A window with no script of its own (Window_AdRemove) gets the plain one.
            if (tWindow == null)
            {
                tWindow = tGo.AddComponent<T>();
            }
            tWindow.Init(name);
            m_Windows[name] = tWindow;
        }
        else if (!tWindow.gameObject.activeSelf)
        {
            tWindow.gameObject.SetActive(true);
        }
        tWindow.Open();
        return tWindow;
    }

    /// <summary>
    /// The window if it was made, else null.
    /// </summary>
    public T GetWindow<T>(WindowName name) where T : WindowBase
    {
        WindowBase tWindow;
        if (m_Windows.TryGetValue(name, out tWindow) && tWindow != null)
        {
            return tWindow as T;
        }
        return null;
    }
}

/*
 * Base class for UI windows that live as scene objects. Init stores the window's name, Open
 * activates the object and makes it the last sibling so it draws above its siblings, and Close
 * deactivates it. Subclasses override these and call base to add their own setup and cleanup.
 */
using UnityEngine;

public class WindowBase : MonoBehaviour
{
    public Depth m_Depth;

    public WindowName m_WindowName { get; private set; }

    public virtual void Init(WindowName Name)
    {
        m_WindowName = Name;
    }

    public virtual void Open()
    {
        if (!gameObject.activeInHierarchy)
        {
            gameObject.SetActive(true);
        }

        transform.SetAsLastSibling();
    }

    /// <summary>
    /// 当窗口对应的游戏物体被关闭，那么窗口也会被关闭，下次再打开就需要重新打开窗口
    /// </summary>
    public virtual void Close()
    {
        if (gameObject.activeInHierarchy)
        {
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Calls the virtual Close, so a subclass's cleanup, such as putting time scale back, also runs
    /// when the window is closed from a button.
    /// </summary>
    public void Btn_CloseWindow()
    {
        SoundManager.Instance.PlayEffect(SoundName.button);

        Close();
    }
}

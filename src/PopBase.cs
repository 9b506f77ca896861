using UnityEngine;

/// <summary>
/// 弹窗基类2019年12月11日 20点19分
/// </summary>
public class PopBase : MonoBehaviour
{
    public bool m_ShowFg = true;//是否显示背景遮罩

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="paramters">初始化参数</param>
    public virtual void Init(params string[] paramters)
    {
        Debug.Log("PopBase  Init");

    }

    /// <summary>
    /// 打开,该按钮点击事件
    /// </summary>
    public virtual void Btn_Open()
    {
        Debug.Log("PopBase  Btn_Open");
        // Opening goes through MissionManager so it can track the open panel, not only activate
        // this object.
        MissionManager.Instance.OpenPop(this);
    }
    /// <summary>
    /// 关闭,该弹窗右上角关闭按钮
    /// </summary>
    public virtual void Btn_Close()
    {
        Debug.Log("PopBase  Btn_Close");
        // Closing is left to MissionManager, which decides which panel to close.
        MissionManager.Instance.ClosePop();
    }

    /// <summary>
    /// 被MissionBase调用，打开指定弹窗
    /// </summary>
    public virtual void Open()
    {
        Debug.Log("PopBase  Open");
        // Moving the panel to the last sibling draws it above the other panels under the same
        // parent before it is shown.
        this.transform.SetAsLastSibling();
        this.gameObject.SetActive(true);
    }
    /// <summary>
    /// 被MissionBase调用，关闭指定弹窗
    /// </summary>
    public virtual void Close()
    {
        Debug.Log("PopBase  Close");
        this.gameObject.SetActive(false);
    }

}

using UnityEngine;

/// <summary>
/// 任务场景1  （任务一）
/// 挂到场景Q_SN1上  
/// </summary>
public class GameScene1 : MissionBase
{

    /// <summary>
    /// Mission one adds nothing beyond the base initialization.
    /// </summary>
    public override void Init(MissionName Name)
    {
        base.Init(Name);
    }
}

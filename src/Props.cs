/*
 * Holds one prop's id, name, icon, usage and result counts, result id, type and consume type.
 * Clone returns a new Props with every field copied member by member.
 */
using System;
using UnityEngine;

[Serializable]
public class Props : IDeepClone<Props>
{
    public int id;
    public string name;
    public string icon;
    public int usageCount;
    public int resultCount;
    public int resultId;
    public PropsType type;
    public ConsumType consumType;

    public Props Clone()
    {
        return new Props()
        {
            id = this.id,
            name = this.name,
            icon = this.icon,
            usageCount = this.usageCount,
            resultId = this.resultId,
            resultCount = this.resultCount,
            type = this.type,
            consumType = this.consumType,
        };
    }
}

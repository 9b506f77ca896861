/// <summary>
/// Pop opened by selecting a BagPop item in the bag; the bag finds it under the mission by the
/// item's name.
/// </summary>
public class BagPopBase : PopBase
{
    public MissionBase missionBase;
}

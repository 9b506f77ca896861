/// <summary>
/// Shared contracts for deep cloning, named notifications with an argument, value lookup by a type
/// string and asset-loaded callbacks, plus two identical target-and-action structs.
/// </summary>
public interface IDeepClone<T> where T : class
{
    T Clone();
}

public interface IListener
{
    void OnNotify(string notify, object args);
}

public interface IValueSender
{
    object OnGetValue(string valueType);
}

public delegate void LoadFinishCallBack(UnityEngine.Object Asset);

public struct NotCenterStruct
{
    public object regTaget;
    public System.Action<object> action;
}

public struct NotCenterStructEx
{
    public object regTaget;
    public System.Action<object> action;
}

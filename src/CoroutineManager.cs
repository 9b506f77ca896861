using System.Collections;
using UnityEngine;

/// <summary>
/// Runs delayed actions for objects that are not MonoBehaviours or may be switched off meanwhile.
/// </summary>
public class CoroutineManager : MonoBehaviour
{
    public static CoroutineManager Instance;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Calls action after seconds of game time.
    /// </summary>
    public void DelayStart(float seconds, System.Action action)
    {
        StartCoroutine(Delay(seconds, action));
    }

    IEnumerator Delay(float seconds, System.Action action)
    {
        yield return new WaitForSeconds(seconds);
        if (action != null)
        {
            action();
        }
    }
}

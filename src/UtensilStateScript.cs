/*
 * Relays the tube animation's begin and end calls to mission8. The end call starts the filled-tube
 * animation and releases Mission8's tap lock.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 烧杯的动画
/// </summary>
public class UtensilStateScript : MonoBehaviour
{
    public Image image;
    public Mission8 mission8;

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public void UtensilAnimationBegin()
    {
        Debug.Log("UtensilAnimationBegin");
        mission8.UtensilAnimationBegin();
    }

    public void UtensilAnimationEnd()
    {
        mission8.UtensilAnimationEnd();
        Debug.Log("UtensilAnimationEnd");
    }
}

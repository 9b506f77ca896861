/*
 * Relays calls on this object, named like animation events for smoke, fuse burnout and the tube
 * blast, to the Mission8 in mission. burnoutBombLead only plays the blowing sound itself. The two
 * End relays let Mission8 set success or failure.
 */
using UnityEngine;
using UnityEngine.UI;

public class M8effectsScript : MonoBehaviour
{
    public Mission8 mission;

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public void smogAnimationStart()
    {
        Debug.Log("smogAnimationStart");
        mission.smogAnimationStart();
    }

    public void smogAnimationEnd()
    {
        Debug.Log("smogAnimationEnd");
        mission.smogAnimationEnd();
    }

    /// <summary>
    /// 引线烧尽
    /// </summary>
    public void burnoutBombLead()
    {
        Debug.Log("burnoutBombLead");
        SoundManager.Instance.PlayEffect(SoundName.blowing);
    }
    /// <summary>
    /// Ending the fuse burnout hands over to Mission8, which sets the win state.
    /// </summary>
    public void burnoutBombLeadEnd()
    {
        Debug.Log("burnoutBombLeadEnd");
        mission.burnoutBombLeadEnd();
    }
    public void utensilBombEnd()
    {
        Debug.Log("utensilBombEnd");
        mission.utensilBombEnd();
    }
}

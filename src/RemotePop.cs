/*
 * A remote-control popup whose three button handlers forward to the mission's virtual handlers.
 * Each passes the popup itself, so the mission can toggle the battery and back-cover images.
 */
using UnityEngine;
using UnityEngine.UI;

public class RemotePop : BagPopBase
{
    public Image batteryImage1;
    public Image batteryImage2;
    public GameObject remoteBackImage;
    // Use this for initialization
    void Start () {
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void TouchBatteryButton()
    {
        missionBase.TouchBatteryButton(this);
    }

    public void TouchRedButton()
    {
        missionBase.TouchRedButton(this);
    }

    public void TouchBatteryCoverButton()
    {
        missionBase.TouchBatteryCoverButton(this);
    }
}

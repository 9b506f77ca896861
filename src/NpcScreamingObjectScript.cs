using UnityEngine;

/// <summary>
/// Ends the level in failure once the scream animation finishes.
/// </summary>
public class NpcScreamingObjectScript : MonoBehaviour
{

    public Animator npcScreamingAnimator;

    public MissionBase missionBase;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void npcScreamingAnimationOver()
    {
        // Disabled first so the scream clip cannot repeat or fire this event again.
        npcScreamingAnimator.enabled = false;
        missionBase.OpenFailure();
    }
}

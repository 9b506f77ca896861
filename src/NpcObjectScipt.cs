using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Relays NPC animation events to the level so animation clips can drive its logic.
/// </summary>
public class NpcObjectScipt : MonoBehaviour
{
    public Animator npcAnimator;
    public Mission7 mission7;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void feelStart()
    {
        // Feel start only hides the curtain image.
        mission7.OpenCurtainOn();
    }

    public void feelOver()
    {
        mission7.OpenCurtainOff();
    }

    public void npcBombAnimationOver()
    {
        mission7.circulateFeelItem();
    }
}

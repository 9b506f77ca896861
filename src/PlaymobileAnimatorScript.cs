using UnityEngine;

public class PlaymobileAnimatorScript : MonoBehaviour {

    public Mission6 mission;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Called at the end of the playmobile clip. The explosion plays only if the mission still has
    /// an animator.
    /// </summary>
    public void PlaymobileEndAnimator()
    {
        if (mission.m_explodeObjectAnimator)
        {
            mission.m_explodeObjectAnimator.Play("ExplodeAnimation");
        }
    }
}

/*
 * Holds two callbacks for the explosion. bombStart plays the bomb sound and calls
 * mission.setTouchLose(true, true). bombOver freezes the animator and opens the mission's failure
 * screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExplodeAnimationScript : MonoBehaviour
{
    public MissionBase mission;
    public Animator explodeAnimator;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void bombStart()
    {
        Debug.Log("bombStart");
        SoundManager.Instance.PlayEffect(SoundName.bomb);
        if (mission)
        {
            mission.setTouchLose(true, true);
        }
    }

    public void bombOver()
    {
        Debug.Log("bombOver");
        if (explodeAnimator)
        {
            // Disabling the animator and zeroing its speed both stop it from advancing before the
            // failure screen opens.
            explodeAnimator.enabled = false;
            explodeAnimator.speed = 0;
        }
        if (mission)
        {
            mission.OpenFailure();
        }

    }
}

using UnityEngine;

public class AntitankGrenadeScript : MonoBehaviour {

	public Mission7 mission7;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Called at the end of the grenade animation. It hands the explosion to the mission.
	/// </summary>
	public void antitankGrenadeBomb()
	{
		Debug.Log("antitankGrenadeBomb");
		mission7.playBomb();
	}
}

using UnityEngine;

/// <summary>
/// Receives an animation event from the shower animation and passes it on to Mission2.
/// </summary>
public class ShowerAnimatorScript : MonoBehaviour
{
	public Mission2 mission2;


	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}
	public void wateringOver()
	{
		mission2.wateringOver();
	}
}

using UnityEngine;

/// <summary>
/// Receives the soil-bomb watering animation events and passes them on to Mission2.
/// </summary>
public class ShowerSoilBombAnimatorScript : MonoBehaviour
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
	/// <summary>
	/// Called at the start of the watering clip to put out the soil bomb.
	/// </summary>
	public void wateringBegin()
	{
		mission2.wateringBegin();
	}
	public void wateringOver()
	{
		mission2.wateringOver();
	}

	public void wateringSoilBombOver()
	{
		mission2.wateringSoilBombOver();
	}
}

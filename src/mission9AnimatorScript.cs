/*
 * Relays named events to the assigned Mission9. Each public method logs its own name and calls one
 * Mission9 method, so mission must be set before any of them runs. Most keep the same name; three
 * map to differently named calls.
 */
using UnityEngine;

public class mission9AnimatorScript : MonoBehaviour {

	public Mission9 mission;
	// Use this for initialization
	void Start () {
 
		
	}
	
	// Update is called once per frame
	void Update () {
	  
	  
	}
	public void playerWatchTVOverAnimation(){
		
		Debug.Log("mission9AnimatorScript playerWatchTVOverAnimation");
		mission.playerWatchTVOverAnimation();   
	}
    public void playerWatchNpcOverAnimation(){
		Debug.Log("mission9AnimatorScript playerWatchNpcOverAnimation");
		mission.playerWatchNpcOverAnimation();   
	}
	public void OpenCupboard(){
		Debug.Log("mission9AnimatorScript OpenCupboard");
		mission.OpenCupboard();
	}
	public void OffCupboard(){
		Debug.Log("mission9AnimatorScript OffCupboard");
		mission.OffCupboard();
	}
	public void CupboardShakeOverAnimation(){
		Debug.Log("mission9AnimatorScript CupboardShakeOverAnimation");
		mission.CupboardShakeOverAnimation();
	}
	public void npcCandleLashOverAnimation(){
		Debug.Log("mission9AnimatorScript npcCandleLashOverAnimation");
		mission.npcCandleLashOverAnimation();
	}
		public void explodeOverAnimation(){
		Debug.Log("mission9AnimatorScript explodeOverAnimation");
		mission.explodeOverAnimation();
	}
	/// <summary>
	/// The panel event passes the fixed argument -1 to ScroolPanel.
	/// </summary>
	public void moveScroolPanel(){
		Debug.Log("mission9AnimatorScript moveScroolPanel");
		mission.ScroolPanel(-1);
	}
	/// <summary>
	/// This event is handled by OnClickCandleLash with argument 0 rather than by a method of its
	/// own name.
	/// </summary>
	public void NpcUserWaterGunOverAnimation(){
		Debug.Log("mission9AnimatorScript NpcUserWaterGunOverAnimation");
		mission.OnClickCandleLash(0);
	}



	public void UserWaterGunForBombStartAnimation(){
		Debug.Log("mission9AnimatorScript UserWaterGunForBombStartAnimation");
		mission.UserWaterGunForBombStartAnimation();
	}
	/// <summary>
	/// Ends in Mission9.OpenSucceed rather than in a same-named method.
	/// </summary>
	public void UserWaterGunForBombOverAnimation(){
		Debug.Log("mission9AnimatorScript UserWaterGunForBombOverAnimation");
		mission.OpenSucceed();
	}

	
}

/*
 * Runs a fuse countdown. The fire marker tweens to a fixed anchor over the remaining time, while
 * Update subtracts one from curBombTime per elapsed second and sets the fuse fill to remaining
 * over bombTime. At zero, bursterBomb stops counting, notifies missionBase and destroys the bomb
 * object. setCurTime restores a remaining time.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
public class SoilBombScript : MonoBehaviour {

	public float bombTime;
	public GameObject soilFireObject;
	public RectTransform fireTransform;
	
	public MissionBase missionBase;
	public Image soilLineImage;
	public GameObject soilBombObject;

	private float curTime;
	private float lastTime;
	private float curBombTime;
	private bool isStopped;
	void Start () {
		// Zero means setCurTime has not run yet; if it has, Start keeps the restored time and its
		// tween.
		if(curBombTime==0){
			curBombTime = bombTime;
			Vector2 anchorPos = new Vector2(-4.6f,65.4f);
			 fireTransform.DOAnchorPos(anchorPos,bombTime);
		}
		isStopped = false;
		lastTime = Time.time;
	}

	void Update () {
	 updateTime();
	 
	 	
	}
	private void updateTime(){
		if(!isStopped){
				curTime = Time.time;
				// With bombTime 10, three ticks leave 7 and a fill of 0.7. StartBomb resets
				// lastTime so paused time is not counted as a tick.
				if (curTime - lastTime >= 1 ){
					lastTime = curTime;
					curBombTime --;
					soilLineImage.fillAmount = curBombTime/bombTime;
					if(curBombTime==0){						
						bursterBomb();
					}
				}

		}
	}

	public void bursterBomb(){
		isStopped = true;
		Debug.Log("bomb over");

		if(missionBase){
			
			missionBase.SoilBombExplode();
			
			if(soilBombObject){
				Destroy(soilBombObject);
			}

		}
	}

	public void setCurTime(float remainingTime,Vector2 targetPos){
		fireTransform.DOKill();
		
		curBombTime = remainingTime;			

		Vector2 anchorPos = new Vector2(-4.6f,65.4f);
		fireTransform.anchoredPosition = targetPos;
		fireTransform.DOAnchorPos(anchorPos,curBombTime);
		soilLineImage.fillAmount = curBombTime/bombTime;

		Debug.Log("setCurTime "+remainingTime+"bombTime"+bombTime+"soilLineImage.fillAmount"+soilLineImage.fillAmount );
	}
	public float getCurTime(){
		return curBombTime;
	}
	 public void ExtinctBomb(){
		Debug.Log("ExtinctBomb" );
		isStopped = true;
		soilFireObject.gameObject.SetActive(false);
	 }
	 public void PauseBomb(){
		isStopped = true;
	 }
	 public void StartBomb(){
		isStopped = false; 
		lastTime = Time.time;
	 }
}

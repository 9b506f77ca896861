/*
 * Runs a duel between a plane and a house, each with a health bar. A six-second drain of the plane
 * bar ends in a missile animation, whose end shakes the house, lowers the house bar and restarts
 * the drain; the third hit plays the explosion. Clicking a bar shakes it, and the second click
 * knocks it loose. Knocking the house bar loose after two hits leaves it empty, and an item
 * dropped on the plane then brings the plane down for the win, unless a missile is in flight.
 * isEnabled locks both bars while their tweens run.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Mission18 : MissionBase {

	public Animator m_missionAnimator;

	public Image m_missileImage;

	public GameObject m_ExplodeObject;

	public GameObject m_planeObject;

	public GameObject m_houseObject;

	public GameObject m_houseHaemalStrandObject;
	public Image m_houseHaemalStrandImage;

	public GameObject m_planeHaemalStrandObject;

	public Image m_planeHaemalStrandImage;

	public Image m_houseFlawImage;

	/// <summary>
	/// Counts missile hits; HouseShake raises it as each hit is scheduled, and the house bar click
	/// reads it.
	/// </summary>
	int planeBombCount;
	/// <summary>
	/// Per-bar click counts; the second click knocks the bar loose, and any other click only shakes
	/// it.
	/// </summary>
	int houseHeamalsStrandCount;
	int planeHeamalsStrandCount;


	public GameObject m_planeTouch;

	/// <summary>
	/// Gates item drops on the plane; set when any plane-bar click animation ends.
	/// </summary>
	bool m_isPlaneHeamlsDown;

	/// <summary>
	/// Fill of the dropped house bar in percent; only 0 lets a drop on the plane bring it down.
	/// </summary>
	public int m_dropHouseHaemal = 100;

	public GameObject m_dropHouseHaemalStrandObject;

	public Image m_dropHouseHaemalStrandImage;

	Sequence planeMissileSeq;

	/// <summary>
	/// True from missile launch until PlaneMissileEndAnimation; PlaneDescend does nothing
	/// meanwhile.
	/// </summary>
	bool m_isSendShell;
	// Use this for initialization
	void Start ()
	{
		missionStart ();

		PlaneHaemalStrandCoolingTime ();
	}

	// Update is called once per frame
	void Update ()
	{
		setStateUpdate ();
	}



	public void OnClickPlaneHaemalStrand(){

		print ("OnClickPlaneHaemalStrand" + isEnabled);

		if (isEnabled) {
			
			isEnabled = false;

			SoundManager.Instance.PlayEffect (SoundName.button);
			
			planeHeamalsStrandCount++;

			Sequence seq = DOTween.Sequence ();

			if(planeHeamalsStrandCount == 2){

				// On the second click the bar falls to y -600 over two seconds, and the callback
				// at 2 s unlocks input.
				seq.Append (m_planeHaemalStrandObject.transform.DOLocalMoveY (-600, 2)).InsertCallback(2,()=>{

					m_isPlaneHeamlsDown = true;

					isEnabled = true;
				});

			}else{

				seq.Append (m_planeHaemalStrandObject.transform.DOShakePosition(1,new Vector3(10,10,10),10,90,false,true)).AppendCallback(()=>{

					isEnabled = true;

					m_isPlaneHeamlsDown = true;
				});
			}


		}

	}

	public void OnClickHouseHaemalStrand(){

		if (isEnabled) {

			isEnabled = false;

			SoundManager.Instance.PlayEffect (SoundName.button);

			houseHeamalsStrandCount++;

			Sequence seq = DOTween.Sequence ();

			if (houseHeamalsStrandCount == 2) {

				seq.Append (m_houseHaemalStrandObject.transform.DOLocalMoveY (-113, 0.5f)).AppendCallback (()=>{

					m_houseHaemalStrandObject.gameObject.SetActive (false);
					m_dropHouseHaemalStrandObject.gameObject.SetActive (true);

						// The dropped bar shows what the house has left: 100 with no hits, 50 with
						// one, 0 with two or more, so 50 gives a fill of 0.5.
						if(planeBombCount == 0){
							m_dropHouseHaemal = 100;
						}else if(planeBombCount == 1){
							m_dropHouseHaemal = 50;
						}else{
							m_dropHouseHaemal = 0;
						}
						m_dropHouseHaemalStrandImage.fillAmount = m_dropHouseHaemal / 100f;

				});

			} else {
				seq.Append (m_houseHaemalStrandObject.transform.DOShakePosition (1, new Vector3 (10, 10, 10), 10, 90, false, true));
			}

			// Appended after either branch, so the lock lifts once the move or shake ends.
			seq.AppendCallback (()=>{

				isEnabled = true;
			});
		}

	}

	public void PlaneMissileEndAnimation(){
		Debug.Log ("PlaneMissileEndAnimation");
		m_isSendShell = false;
		// A missile that ends after the game is over does not hit the house.
		if (gameState == GameState.GameGame) {

			HouseShake ();
		}
	}

	void HouseShake(){
		Debug.Log ("HouseShake");
		// Hits past the third are ignored.
		if (planeBombCount <= 2) {
			SoundManager.Instance.PlayEffect (SoundName.bomb);
			
			Sequence seq = DOTween.Sequence ();
			seq.Append (m_houseObject.transform.DOShakePosition (1, new Vector3 (10, 10, 10), 10, 90, false, true));

			// The first hit halves the house bar, and later hits empty it.
			float houseHeamals = 1;

			if (planeBombCount == 0) {
				houseHeamals = 0.5f;
			} else {
				houseHeamals = 0;
			}

			seq.Append (m_houseHaemalStrandImage.DOFillAmount (houseHeamals, 0.5f));

			seq.AppendCallback (()=> {
				// Each hit restarts the plane cooldown, so another missile follows.
				PlaneHaemalStrandCoolingTime ();
			});

			// These read the count before the increment below: 1 means the second hit and 2 the
			// third.
			if (planeBombCount == 1) {
				seq.AppendCallback (()=> {
					m_houseFlawImage.gameObject.SetActive (true);
				});
			} else if (planeBombCount == 2) {
				seq.AppendCallback (()=> {
					m_explodeObjectAnimator.Play ("ExplodeAnimation");
				});
			}

			// Raised as the sequence is built, not when it finishes.
			planeBombCount++;
		}
	}

	void HouseHaemalStrandShake(){
		m_houseHaemalStrandObject.transform.DOShakePosition (1,new Vector3(10,10,10),10,90,false,true);
	}

	void PlaneHaemalStrandCoolingTime(){
		Debug.Log ("PlaneHaemalStrandCoolingTime");

		// Killing first keeps a single cooldown running.
		planeMissileSeq.Kill ();

		m_planeHaemalStrandImage.fillAmount = 1;

		planeMissileSeq = DOTween.Sequence ();

		planeMissileSeq.Append (m_planeHaemalStrandImage.DOFillAmount (0, 6)).AppendCallback (() => {


			m_missionAnimator.Play ("PlaneMissileAnimation");

			m_isSendShell = true;

		});

	}

	void PlaneHaemalStrandShake(){
		m_planeHaemalStrandObject.transform.DOShakePosition (1,new Vector3(10,10,10),10,90,false,true);
	}
	void HouseHaemalStrandReduce(){
		m_houseHaemalStrandImage.DOFillAmount (0.5f,0.5f);
	}
	void PlaneHaemalStrandReduce(){
	}


	public override void itemPickDown (ItemPickUpBase itemBase)
	{

		// Drops count only after a plane-bar click animation has finished.
		if(m_isPlaneHeamlsDown){

			RectTransform itemRect = itemBase.gameObject.GetComponent<RectTransform>();
			RectTransform planeRect = m_planeTouch.gameObject.GetComponent<RectTransform>();

			bool isCollision = Tools.Unit.Unit.isCollision(itemRect.localPosition.x,itemRect.localPosition.y,planeRect.localPosition.x - planeRect.sizeDelta.x / 2,planeRect.localPosition.y - planeRect.sizeDelta.y / 2,planeRect.sizeDelta.x,planeRect.sizeDelta.y);

			if (isCollision) {

				SoundManager.Instance.PlayEffect (SoundName.throwingThings);

				// The item is taken out of play, with its pick-up and touch flags cleared and a
				// move to (-97, 417), whether or not the plane comes down.
				itemBase.isPickUpPoint = false;

				itemRect.localPosition = new Vector3 (-97,417);
				itemBase.isTouch = false;

				if(m_dropHouseHaemal == 0){
					PlaneDescend ();
				}
			}


		}
	}


	public void PlaneDescend(){

		if (!m_isSendShell) {

			// Stops the cooldown so no new missile starts, and pauses tweens that target the
			// mission animator.
			planeMissileSeq.Kill ();

			m_missionAnimator.DOPause ();

			Sequence seq = DOTween.Sequence ();

			seq.Append (m_planeObject.gameObject.transform.DOLocalMove (new Vector3 (595, -187, 0), 1));

			// Inserted at 0 so the dropped bar moves with the plane over the same second.
			seq.Insert (0, m_dropHouseHaemalStrandObject.transform.DOLocalMove (new Vector3 (500, 233, 0), 1));

			seq.AppendCallback (()=>{
				gameState = GameState.GameSucceed;
			});
		}
	}
}

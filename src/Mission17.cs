/*
 * Runs a TV puzzle driven by item drops and timed image swaps. Dropping the disc on the DVD player
 * switches the TV on and steps through sadako images 0 to 2, and the mission fails eight seconds
 * in unless the comb is used on her first. The comb kills that sequence and steps through images 3
 * and 4 instead. Dropping the bomb on her while image 3 shows wins when that sequence ends, while
 * dropping the bomb on the DVD player plays its animation and then the explosion. m_isShowSadako,
 * m_isUseDVD and m_backBomb carry the state between these steps.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Mission17 : MissionBase {

	public Animator m_missionAnimator;

	public Text m_bombTimeText;

	public Image m_DVDImage;

	public Image m_tvScreen;

	public Image[]  m_sadakoImages;

	public Image m_bloodImage;

	public bool m_isAnimation;


	public GameObject m_bombObject;
	public GameObject m_compactDiskObject;

	public Image m_combImage;

	public Image m_sadakoBombImage;

	/// <summary>
	/// Shared by both sadako sequences; sadakoClimbIntoAnimation kills it first, which is what
	/// cancels the pending failure callback.
	/// </summary>
	Sequence m_sadakoSeq;


	/// <summary>
	/// Set once the comb starts the climb-in; from then on, drops are checked against sadako image
	/// 3 before the DVD player.
	/// </summary>
	bool m_isShowSadako;

	/// <summary>
	/// True once the bomb has been used on the DVD player, which blocks further DVD drops while
	/// sadako is not shown.
	/// </summary>
	bool m_isUseDVD;

	/// <summary>
	/// Set when the bomb lands on sadako and read by the last step of the climb-in.
	/// </summary>
	bool m_backBomb;


	// Use this for initialization
	void Start ()
	{
		missionStart ();
	}

	// Update is called once per frame
	void Update ()
	{
		setStateUpdate ();
	}

	public void UseCompactDiskEndAnimation(){
		Debug.Log ("UseCompactDiskEndAnimation");

		sadakoCreepOffAnimation ();
	}

	public void UsetBombDiskEndAnimation(){
		m_explodeObjectAnimator.Play ("ExplodeAnimation");
	}
	public override void itemPickDown (ItemPickUpBase itemBase)
	{

		RectTransform dvdRect = m_DVDImage.gameObject.GetComponent<RectTransform> ();
		RectTransform sadakoRect = m_sadakoImages[3].gameObject.GetComponent<RectTransform> ();
		RectTransform itemBaseRect = itemBase.gameObject.GetComponent<RectTransform> ();

		if (!m_isShowSadako) {
			if (!m_isUseDVD) {

				// The DVD box starts half a width left of and one height below the DVD's position
				// and is twice its height tall; the dropped item's position is the test point.
				bool isCollision = Tools.Unit.Unit.isCollision (itemBaseRect.localPosition.x, itemBaseRect.localPosition.y, dvdRect.localPosition.x - dvdRect.sizeDelta.x / 2, dvdRect.localPosition.y - dvdRect.sizeDelta.y, dvdRect.sizeDelta.x, dvdRect.sizeDelta.y * 2);
				if (isCollision) {

					Debug.Log ("isCollision");

					// A bomb here leads to the explosion; any other item name counts as the disc.
					if (itemBase.itemName.Equals ("bombImage")) {

						if (m_bombObject) {

							SoundManager.Instance.PlayEffect (SoundName.throwingThings);

							Destroy (m_bombObject);
							m_missionAnimator.Play ("UsetBombDiskAnimation");
							m_isUseDVD = true;
							setTouchLose (true, true);
						}
					} else {

						// The object check lets the disc be used only once.
						if (m_compactDiskObject) {
							Destroy (m_compactDiskObject);
							m_missionAnimator.Play ("UseCompactDiskAnimation");
							m_isUseDVD = false;
						}
					}

				}

			}
		} else {
			
			// Unlike the DVD box, sadako's box is centred on image 3's position.
			bool isSadakoCollision = Tools.Unit.Unit.isCollision (itemBaseRect.localPosition.x, itemBaseRect.localPosition.y, sadakoRect.localPosition.x - sadakoRect.sizeDelta.x / 2, sadakoRect.localPosition.y - sadakoRect.sizeDelta.y / 2, sadakoRect.sizeDelta.x, sadakoRect.sizeDelta.y);

			// This only counts while image 3 is shown, the first two seconds of the climb-in.
			if (isSadakoCollision && m_sadakoImages[3].gameObject.activeSelf) {
				Debug.Log ("isCollision2222222");
				m_sadakoBombImage.gameObject.SetActive (true);

				Destroy (m_bombObject);

				setDemolishBomb(true);

				m_backBomb = true;
			} else {
				// Outside that window, the bomb can still be used on the DVD player.
				bool isCollision = Tools.Unit.Unit.isCollision (itemBaseRect.localPosition.x, itemBaseRect.localPosition.y, dvdRect.localPosition.x - dvdRect.sizeDelta.x / 2, dvdRect.localPosition.y - dvdRect.sizeDelta.y, dvdRect.sizeDelta.x, dvdRect.sizeDelta.y * 2);
				if (isCollision && itemBase.itemName.Equals ("bombImage")) {
					if (m_bombObject) {
						SoundManager.Instance.PlayEffect (SoundName.throwingThings);

						Destroy (m_bombObject);
						m_missionAnimator.Play ("UsetBombDiskAnimation");
						m_isUseDVD = true;
						setTouchLose (true, true);
					}
				}
			}
		}
	}

	void sadakoClimbIntoAnimation(){
		m_sadakoSeq.Kill();

		m_isShowSadako = true;
		m_sadakoSeq = DOTween.Sequence();

		m_sadakoSeq.AppendCallback (()=>{
			m_sadakoImages[1].gameObject.SetActive(false);
			m_sadakoImages[2].gameObject.SetActive(false);
			m_sadakoImages[3].gameObject.SetActive(true);
		});

		// Image 3 stays for two seconds and image 4 for one, then a one-second pause comes before
		// the outcome, four seconds in all.
		m_sadakoSeq.AppendInterval (2);

		m_sadakoSeq.AppendCallback (()=>{
			m_sadakoImages[3].gameObject.SetActive(false);
			m_sadakoImages[4].gameObject.SetActive(true);
		});

		m_sadakoSeq.AppendInterval (1);


		m_sadakoSeq.AppendCallback (()=>{
			m_sadakoImages[4].gameObject.SetActive(false);
		});

		m_sadakoSeq.AppendInterval (1);

		m_sadakoSeq.AppendCallback (()=>{

			// Without the returned bomb, the TV just switches off and gameState is left as it is.
			if(m_backBomb){
				gameState = GameState.GameSucceed;
			}

			m_tvScreen.gameObject.SetActive(false);

		});
	}

	void sadakoCreepOffAnimation(){

		// Clears the DVD flag so the bomb can still go on the player while this runs.
		m_isUseDVD = false;
		m_sadakoSeq = DOTween.Sequence();

		// Timeline: TV on at 0 s, image 0 at 1 s, image 1 at 2 s, image 2 with the blood fade at 7
		// s, and failure at 8 s.
		m_sadakoSeq.AppendCallback (()=>{

			m_tvScreen.gameObject.SetActive(true);

		});

		m_sadakoSeq.AppendInterval (1);

		m_sadakoSeq.AppendCallback (()=>{
			m_sadakoImages[0].gameObject.SetActive(true);
		});

		m_sadakoSeq.AppendInterval (1);

		m_sadakoSeq.AppendCallback (()=>{
			m_sadakoImages[0].gameObject.SetActive(false);
			m_sadakoImages[1].gameObject.SetActive(true);
		});

		m_sadakoSeq.AppendInterval (5);

		m_sadakoSeq.AppendCallback (()=>{
			m_sadakoImages[1].gameObject.SetActive(false);
			m_sadakoImages[2].gameObject.SetActive(true);

			// The blood fades in to full opacity over three seconds.
			m_bloodImage.DOFade(1,3);
		});

		m_sadakoSeq.AppendInterval (1);

		m_sadakoSeq.AppendCallback (()=>{
			gameState = GameState.GameFailure ;
		});
	}

	public void Btn_GetItem (string itemName)
	{
		Debug.Log ("Btn_GetItem  itemName" + itemName);

		// Only the comb name is handled.
		if (itemName.Equals("M17Comb")) {

			Destroy (m_combImage);
			m_bag.GetItem (GameDataManager.GetItemInfo (itemName), true, false);
		} 
	}




	public override void updateTime(){
		if (m_bombTimeText) {

			m_bombTimeText.text = Tools.Unit.Unit.getBombTime (countdownTime);

		} 
	}


	public override void timeOver(){
		base.timeOver ();

        // Moves the explosion to a fixed spot after the base timeout handling.
        m_explodeObjectAnimator.gameObject.transform.localPosition = new Vector3 (200,-111,0);
	}


	public void OnClickSadako(){

		// Does nothing unless the comb is selected, and the comb is used up before the climb-in
		// starts.
		if (m_bag.IsSelect("M17Comb")) {
			m_bag.UseItem (true);

			sadakoClimbIntoAnimation ();
		}
	}

}

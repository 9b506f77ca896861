/*
 * Runs a power-gauge puzzle. Pressing on the machine with the hammer or the bomb selected starts a
 * marker looping up a gauge. Releasing it stops the marker and lights a share of 40 lamps, and
 * that share picks the reward: 10 to 19 lamps give the water gun, 20 to 29 the scissors, and 30 or
 * more play the explosion. After the water gun is used on the bomb, WaterGunEndAnimation lets a
 * click take the bomb, whose larger scale reaches the higher bands. Using the scissors on the wire
 * wins.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Mission16 : MissionBase
{
	public Animator m_missionAnimator;

	public Image m_lightImage;

	public GameObject m_lightObject;

	public Image[] m_lightImages;

	public Image m_triangleImage;

	public GameObject m_powerGaugesObject;

    public Image onMachineImage;

    /// <summary>
    /// Gauge tween. beginPlay kills and rebuilds it on each press and OnPointerUp pauses it, so
    /// only one loop runs at a time.
    /// </summary>
    Sequence seq;

	// Use this for initialization
	void Start ()
	{
		missionStart ();

        // This builds the lamp array that setShowLightCount walks, so it has to run first; every
        // lamp then starts unlit.
        initLight();

        setShowLightCount(0);

        seq.Pause ();
	}

	void beginPlay(){

        m_powerGaugesObject.gameObject.SetActive(true);

        // Resets the marker to the gauge bottom at y -150, so each press starts from zero.
        m_triangleImage.transform.localPosition = new Vector3(m_triangleImage.transform.localPosition.x,-150,0f);

        seq.Kill();
        seq = DOTween.Sequence();

        // The marker rises to 358 in half a second, then jumps back to -150 at once; with endless
        // loops it keeps sweeping until OnPointerUp pauses it.
        seq.Append (m_triangleImage.transform.DOLocalMoveY (358, 0.5f)).Append(m_triangleImage.transform.DOLocalMoveY (-150, 0f));

        seq.SetLoops (-1);
	}

	// Update is called once per frame
	void Update ()
	{
		setStateUpdate ();
	}

	public Image m_scissorImage;

	public Image m_waterGunImage;

	public Image m_bombImage;

	public GameObject m_bombObject;

    public Image m_gameHammerImage;


	public Image m_scissorAnimationImage;

	public Image m_breakLineImage;

	public Text m_timeText;

    /// <summary>
    /// Set by WaterGunEndAnimation; lets OnClickBomb take the bomb as an item once.
    /// </summary>
    bool isGetBomb;


	void initLight ()
	{
		// Lamps sit in rows of five, stepping 29 units left from x 88, with rows 40 units apart
		// going up from y -24.
		float posy = -24;
		float posx = 88;

		m_lightImages = new Image[40];

		// Slot 0 is the template itself and keeps its own position; the 39 clones fill slots 1 to
		// 39.
		m_lightImages [0] = m_lightImage;


		for (int i = 0; i < 39; i++) {
			posx = posx - 29;
			// Every fifth clone starts a new row. For i = 4, posx would be -57, so it resets to 88
			// and y rises to 16, which gives each row the x values 88, 59, 30, 1 and -28.
			if((i+1)%5==0){
				posx = 88;
				posy = posy + 40;
			}
			Image lightImage = Instantiate (m_lightImage);
			lightImage.transform.parent = m_lightObject.transform;
			lightImage.transform.localPosition = new Vector3 (posx, posy, 0);
			lightImage.transform.localScale = new Vector3(1,1,0);

			m_lightImages [i + 1] = lightImage;
		}

	}

	/// <summary>
	/// Colours the first lightCount lamps red and the rest white; 0 clears them all and 40 or more
	/// lights them all.
	/// </summary>
	void setShowLightCount (int lightCount)
	{

		for (int i = 0; i < m_lightImages.Length; i++) {

			if (i < lightCount) {
				m_lightImages [i].color = new Color (255, 0, 0);
			} else {
				m_lightImages [i].color = new Color (255, 255, 255);

			}
		}
	
	}

    public override void SoilBombExplode()
    {
        m_explodeObjectAnimator.gameObject.transform.localPosition = new Vector3 (-451,-97,0);
        m_explodeObjectAnimator.Play("ExplodeAnimation");
		m_powerGaugesObject.gameObject.SetActive(false);
	}

	public void Btn_GetItem (string itemName)
	{
		Debug.Log ("Btn_GetItem  itemName" + itemName);

		if (itemName.Equals("M16GameHammer")) {

			Destroy (m_gameHammerImage);
			m_bag.GetItem (GameDataManager.GetItemInfo (itemName), true, false);
		} 
	}
    

    public void OnClickBomb()
    {
        // A selected hammer or water gun takes priority; only with neither selected does a click
        // pick up the bomb.
        if (m_bag.IsSelect ("M16GameHammer"))
        {
            m_bag.UseItem (true);
            m_soilBomb.bursterBomb ();
        }
        else if (m_bag.IsSelect ("M9WaterGun"))
        {
            m_bag.UseItem (true);
            m_missionAnimator.Play("WaterGunAnimation");
            SoundManager.Instance.PlayEffect (SoundName.blowing);
        }
        else if (isGetBomb) {

            // Clearing isGetBomb keeps this pickup to once.
            Destroy (m_bombObject);
            m_bag.GetItem (GameDataManager.GetItemInfo ("M16Bomb"), true, false);
            isGetBomb = false;
            
        }
    }
    public void OnClickButton()
    {
        Debug.Log("OnClickButton");

        if (m_bag.IsSelect ("M16GameHammer"))
        {
            // Unlike OnClickBomb, this bursts the bomb without using up the hammer.
            m_soilBomb.bursterBomb();
        }
      
    }

    public void OnClickWire()
    {
        Debug.Log("OnClickWire");
        if (m_bag.IsSelect ("M1Scissor"))
        {
            m_bag.UseItem (true);
            setTouchLose(true,true);
            runScissorAnimation();
            SoundManager.Instance.PlayEffect (SoundName.scissorMove);
        }
        else { 
        
        }

    }

    public override void OnPointerDown ()
	{
		print ("OnPointerDown");

        // The selected item sets the gauge scale, 15 for the hammer and 40 for the bomb, which
        // OnPointerUp multiplies by the marker height.
        if (m_bag.IsSelect ("M16GameHammer"))
        {
            SoundManager.Instance.PlayEffect (SoundName.hammer);
            onMachineImage.gameObject.SetActive(false);
            m_count = 15;
            beginPlay();

        } else if (m_bag.IsSelect ("M16Bomb")) {
            SoundManager.Instance.PlayEffect (SoundName.hammer);
            onMachineImage.gameObject.SetActive(false);
            m_count = 40;
            beginPlay ();

		}


        
	}
    float m_count = 15;
	public override void OnPointerUp ()
	{
		print ("OnPointerUp");
     
        SoundManager.Instance.PlayEffect (SoundName.hammer);
        m_powerGaugesObject.gameObject.SetActive(false);

        if (m_bag.IsSelect ("M16GameHammer") || m_bag.IsSelect("M16Bomb")) {

            onMachineImage.gameObject.SetActive(true);
            seq.Pause();
            // The marker tops out at 358, so the ratio is at most 508/520, and the hammer lights
            // at most 14 lamps while the bomb lights at most 39. At y 250 the hammer gives
            // (int)(15*400/520) = 11, the water gun band, while the bomb gives (int)(40*400/520) =
            // 30, the explosion.
            int lightCount =  (int)(m_count *((m_triangleImage.transform.localPosition.y+150)/520));
            Debug.Log ("count =" +lightCount);
            setShowLightCount (lightCount);

            if (lightCount >= 20 && lightCount < 30) {
                // After Destroy the image reference compares as null in Unity, so each reward is
                // given once.
                if (m_scissorImage) {
                    Destroy (m_scissorImage);
                    m_bag.GetItem (GameDataManager.GetItemInfo ("M1Scissor"), true, false);
                }
            } else if (lightCount >= 10 && lightCount < 20) {
                if (m_waterGunImage) {
                    Destroy (m_waterGunImage);
                    m_bag.GetItem (GameDataManager.GetItemInfo ("M9WaterGun"), true, false);
                }
            } else if (lightCount >= 30) {
                m_explodeObjectAnimator.Play ("ExplodeAnimation");
            }


        }

    }



/// <summary>
/// Releasing over the background ends the gauge the same way.
/// </summary>
public void OnClickBg(){
        OnPointerUp();
    }

    public void WaterGunEndAnimation()
    {
        isGetBomb = true;
        m_soilBomb.ExtinctBomb();
    }

    void runScissorAnimation()
    {
        
        m_scissorAnimationImage.gameObject.SetActive(true);

        Sequence scissorSeq = DOTween.Sequence();

        // The scissors slide to x -370 over one second, and the line breaks halfway, at 0.5 s.
        scissorSeq.Append(m_scissorAnimationImage.transform.DOLocalMoveX(-370,1));

        scissorSeq.InsertCallback(0.5f,()=>{
            m_breakLineImage.gameObject.SetActive(true);
        });

        // Inserting at 2 s stretches the sequence past the one-second move, so the win comes a
        // second after the cut ends.
        scissorSeq.InsertCallback(2,()=>{
            gameState = GameState.GameSucceed;
        });
    }




	public override void updateTime(){
		if (m_timeText) {

			m_timeText.text = Tools.Unit.Unit.getBombTime (countdownTime);

		} 
	}

	public override void timeOver(){
		base.timeOver ();
		// Hides the gauge after the base timeout handling.
		m_powerGaugesObject.gameObject.SetActive (false);
	}

}

/*
 * A drag-and-drop puzzle scene: dropping the soil bomb over the fish bowl starts the bomb
 * sequence, and dropping any other item near the torpedo makes the fish eat it. isEat records
 * whether eating has finished, and BombAnimation reads it to choose between success and a torpedo
 * explosion. Both sequences clear isEnabled while they run, so itemPickDown ignores drops until
 * they end. Update only forwards to setStateUpdate each frame.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Mission3 : MissionBase
{
    public bool isEat;
    public Image torpedo;
    public GameObject soilBomb;
    public Image m_waterSprayImage;
    public Image m_fishbowl;
    public Image m_fishImage;
    public Sprite[] m_fishSprite;

    public override void Init(MissionName Name)
    {
        base.Init(Name);
    }

    public void Start()
    {
        // Reset at start so that a soil bomb dropped before the fish eats takes the
        // torpedo-explosion path in BombAnimation.
        isEat = false;
        missionStart();
    }

    public void TouchTorpedo()
    {
        torpedo.gameObject.SetActive(false);
        // The shared explode animator is moved to the torpedo's spot before playing, since
        // BombAnimation places the same animator elsewhere.
        m_explodeObjectAnimator.transform.localPosition = new Vector3(-148, -70, 0);
        m_explodeObjectAnimator.Play("ExplodeAnimation");
    }
	// Update is called once per frame
	void Update ()
    {
        setStateUpdate();
    }

    public override void itemPickDown(ItemPickUpBase itemBase)
    {
        // Drops are ignored while either animation sequence has cleared isEnabled.
        if (!isEnabled) return;
        RectTransform recr = itemBase.gameObject.GetComponent<RectTransform>();
        if (itemBase.itemName.Equals("SoilBomb"))
        {
            RectTransform fishBowlRect = m_fishbowl.gameObject.GetComponent<RectTransform>();
            // The bowl's rectangle is passed as localPosition minus half of sizeDelta plus the
            // full width and height; e.g. a bowl at (0, 0) sized 100x80 gives corner (-50, -40)
            // and size 100x80.
            bool isColl = Tools.Unit.Unit.isCollision(recr.localPosition.x,
                                                          recr.localPosition.y,
                                                          fishBowlRect.localPosition.x - fishBowlRect.sizeDelta.x / 2,
                                                          fishBowlRect.localPosition.y - fishBowlRect.sizeDelta.y / 2,
                                                          fishBowlRect.sizeDelta.x,
                                                          fishBowlRect.sizeDelta.y);
            if (isColl)
            {
                BombAnimation(itemBase);
            }
        }
        else
        {
            RectTransform torpedoRect = torpedo.gameObject.GetComponent<RectTransform>();
            // Width and height are doubled but the corner is not moved, so the area grows only
            // right and up; a torpedo at (100, 0) sized 40x20 gives corner (80, -10) and size
            // 80x40, covering x 80 to 160.
            bool isColl = Tools.Unit.Unit.isCollision(recr.localPosition.x,
                                                          recr.localPosition.y,
                                                          torpedoRect.localPosition.x - torpedoRect.sizeDelta.x / 2,
                                                          torpedoRect.localPosition.y - torpedoRect.sizeDelta.y / 2,
                                                          torpedoRect.sizeDelta.x * 2,
                                                          torpedoRect.sizeDelta.y * 2);
            if (isColl)
            {
                EatAnimation(itemBase);
            }
        }
    }

    void EatAnimation(ItemPickUpBase itemBase)
    {
        // Input and the item's touch flags are cleared so nothing can be dropped or dragged again
        // until the last callback restores isEnabled.
        isEnabled = false;
        itemBase.isTouch = false;
        itemBase.isPickUpPoint = false;
        SoundManager.Instance.PlayEffect(SoundName.button);
        Sequence sequence = DOTween.Sequence();
        sequence.AppendCallback(() =>
        {
            
            // m_fishSprite needs at least three entries: index 1 shows at once and index 2 after
            // the 0.5 s interval.
            m_fishImage.sprite = m_fishSprite[1];
            m_fishImage.SetNativeSize();
        });
        sequence.AppendInterval(0.5f);
        sequence.AppendCallback(delegate ()
        {
            // The torpedo field is an Image, so Destroy removes that component rather than its
            // GameObject.
            Destroy(torpedo);
            m_fishImage.sprite = m_fishSprite[2];
            m_fishImage.SetNativeSize();
            // The fish is clamped to at least x -170 and y -90 after the sprite and its native
            // size change; e.g. x -200 becomes -170.
            if (m_fishImage.transform.localPosition.x < -170)
            {
                m_fishImage.transform.localPosition = new Vector3(-170, m_fishImage.transform.localPosition.y, 0);
            }
            if (m_fishImage.transform.localPosition.y < -90)
            {
                m_fishImage.transform.localPosition = new Vector3(m_fishImage.transform.localPosition.x, -90, 0);
            }
            // isEat is set only at the end, and isEnabled stays false until here, so the bomb path
            // cannot see a half-finished eat.
            isEat = true;
            isEnabled = true;
        });
    }

    //bomb
    void BombAnimation(ItemPickUpBase itemBase)
    {
        setTouchLose(true, true);
        isEnabled = false;
        itemBase.isTouch = false;
        itemBase.isPickUpPoint = false;
        soilBomb.GetComponent<SoilBombScript>().ExtinctBomb();
        m_waterSprayImage.gameObject.SetActive(true);
        // The item is snapped above the bowl, then falls to y -92 in 0.5 s; the callback at 0.5 s
        // lands with it, hiding the spray and playing the hammer sound.
        itemBase.transform.localPosition = new Vector3(-55, 82, 0);
        Sequence sequence = DOTween.Sequence();
        sequence.Append(itemBase.transform.DOLocalMoveY(-92, 0.5f));
        sequence.InsertCallback(0.5f, delegate ()
        {
            m_waterSprayImage.gameObject.SetActive(false);
            SoundManager.Instance.PlayEffect(SoundName.hammer);
        });
        sequence.Append(m_fishbowl.transform.DOShakePosition(1.0f, new Vector3(10, 10, 10), 10));
        // isEat is read while the sequence is built, not when the shake ends.
        if (isEat)
        {
            sequence.AppendCallback(delegate ()
            {
                gameState = GameState.GameSucceed;
            });
        }
        else
        {
            // The torpedo slides to x -222 over 1 s, then the explosion plays at (-180, -70).
            sequence.Append(torpedo.transform.DOLocalMoveX(-222, 1.0f));
            sequence.AppendCallback(delegate ()
            {
                torpedo.gameObject.SetActive(false);
                m_explodeObjectAnimator.transform.localPosition = new Vector3(-180, -70, 0);
                m_explodeObjectAnimator.Play("ExplodeAnimation");
            });
        }
    }

    /// <summary>
    /// Plays the explosion wherever the animator was last placed.
    /// </summary>
    public override void SoilBombExplode()
    {
        m_explodeObjectAnimator.Play("ExplodeAnimation");
    }
}

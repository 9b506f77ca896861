/*
 * Runs a throwing puzzle: four items (rock, egg, banana and melon) are picked up into the bag and
 * then thrown at either the pool or the monkey. The mission Animator stays disabled from Start
 * until a throw that needs a clip turns it on. Pool throws of rock, egg or banana only play a
 * short DOTween flight of m_throItemImage. Every monkey throw plays its own clip and locks input
 * through setTouchLose.
 */
using DG.Tweening;
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.UI;


public class Mission14 : MissionBase
{
    public Animator m_missionAnimator;
    public Image m_bananaImage;
    public Image m_eggImage;
    public Image m_rockImage;
    public Image m_melonImage;
    public Image m_touchMelonImage;
    public Image m_touchEggImage;

    /// <summary>
    /// The order must match m_throwSprite, because ThrowPoolAnimation uses the enum value as the
    /// sprite index: rock 0, egg 1, banana 2, melon 3.
    /// </summary>
    enum ThrowItem
    {
        Throw_Rock,
        Throw_Egg,
        Throw_Banana,
        Throw_Melon,
    }

    public Sprite[] m_throwSprite;
    public Image m_throItemImage;

    private void Start()
    {
        missionStart();
        m_missionAnimator.enabled = false;
    }

    private void Update()
    {
        setStateUpdate();
    }

    public void Btn_GetItem(string itemName)
    {
        Debug.Log("Btn_GetItem  itemName" + itemName);
        // Each pickup destroys the scene Image components, plus the separate touch images for
        // melon and egg, before adding the item. The if blocks are separate, but the names differ,
        // so at most one runs per call.
        if (itemName.Equals("M14Rock"))
        {
            Destroy(m_rockImage);
            m_bag.GetItem(GameDataManager.GetItemInfo(itemName));
        }

        if (itemName.Equals("M14Melon"))
        {
            Destroy(m_melonImage);
            Destroy(m_touchMelonImage);
            m_bag.GetItem(GameDataManager.GetItemInfo(itemName));
        }

        if (itemName.Equals("M14Egg"))
        {
            Destroy(m_eggImage);
            Destroy(m_touchEggImage);
            m_bag.GetItem(GameDataManager.GetItemInfo(itemName));
        }

        if (itemName.Equals("M14Banana"))
        {
            Destroy(m_bananaImage);
            m_bag.GetItem(GameDataManager.GetItemInfo(itemName));
        }
    }

    /// <summary>
    /// Rock, egg and banana thrown into the pool are only used up with a tween. The melon in the
    /// pool wins: its clip ends in OpenSucceed.
    /// </summary>
    public void OnClickPool()
    {
        // Branches are checked in rock, melon, egg, banana order, so only the first selected match
        // is thrown and used up. With nothing matching, the tap does nothing.
        if (m_bag.IsSelect("M14Rock"))
        {
            m_bag.UseItem();
            ThrowPoolAnimation(ThrowItem.Throw_Rock);
        }
        else if (m_bag.IsSelect("M14Melon"))
        {
            m_bag.UseItem();
            // The Animator was disabled in Start, so each clip-playing throw enables it before
            // Play.
            m_missionAnimator.enabled = true;
            m_missionAnimator.Play("ThrowMelonPoolAnimation");
            SoundManager.Instance.PlayEffect(SoundName.throwingThings);
            setTouchLose(true, true);
        }
        else if (m_bag.IsSelect("M14Egg"))
        {
            m_bag.UseItem();
            ThrowPoolAnimation(ThrowItem.Throw_Egg);
        }
        else if (m_bag.IsSelect("M14Banana"))
        {
            m_bag.UseItem();
            ThrowPoolAnimation(ThrowItem.Throw_Banana);
        }
    }

    public void OnClickMonkey()
    {
        if (m_bag.IsSelect("M14Rock"))
        {
            SoundManager.Instance.PlayEffect(SoundName.throwingThings);
            m_bag.UseItem();
            m_missionAnimator.enabled = true;
            m_missionAnimator.Play("ThrowRockMonkeyAnimation");
            setTouchLose(true, true);
        }
        else if (m_bag.IsSelect("M14Melon"))
        {
            SoundManager.Instance.PlayEffect(SoundName.throwingThings);
            m_bag.UseItem();
            m_missionAnimator.enabled = true;
            m_missionAnimator.Play("ThrowMelonMonkeyAnimation");
            setTouchLose(true, true);
        }
        else if (m_bag.IsSelect("M14Egg"))
        {
            SoundManager.Instance.PlayEffect(SoundName.throwingThings);
            m_bag.UseItem();
            m_missionAnimator.enabled = true;
            m_missionAnimator.Play("ThrowEggMonkeyAnimation");
            setTouchLose(true, true);

        }
        else if (m_bag.IsSelect("M14Banana"))
        {
            SoundManager.Instance.PlayEffect(SoundName.throwingThings);
            m_bag.UseItem();
            m_missionAnimator.enabled = true;
            m_missionAnimator.Play("ThrowBananaMonkeyAnimation");
            setTouchLose(true, true);
        }
    }

    public void ThrowMelonMonkeyEndAnimation()
    {
        // Keeps the Animator enabled and starts the explosion clip on the separate explosion
        // animator.
        m_missionAnimator.enabled = true;
        m_explodeObjectAnimator.Play("ExplodeAnimation");
    }

    private void ThrowPoolAnimation(ThrowItem type)
    {

        SoundManager.Instance.PlayEffect(SoundName.throwingThings);

        m_throItemImage.gameObject.SetActive(true);
        m_throItemImage.sprite = m_throwSprite[(int)type];
        var sequence = DOTween.Sequence();
        // The item flies to (-234, -117). Because of Insert at time 0, it also shrinks to a tenth
        // of its size over the same 0.5 seconds.
        sequence.Append(m_throItemImage.transform.DOLocalMove(new Vector3(-234, -117, 0), 0.5f));
        sequence.Insert(0, m_throItemImage.transform.DOScale(new Vector3(0.1f, 0.1f), 0.5f));
        sequence.AppendCallback(delegate ()
        {
            // The image is hidden and reset to (0, -600) at full size, so the next throw starts from
            // the same place.
            m_throItemImage.gameObject.SetActive(false);
            m_throItemImage.transform.localPosition = new Vector3(0, -600, 0);
            m_throItemImage.transform.localScale = Vector3.one;
        });
    }
    public override void SoilBombExplode()
    {
        // Moves the explosion object to (79, 395) before playing, which places the blast for this
        // scene.
        m_explodeObjectAnimator.gameObject.transform.localPosition = new Vector3(79, 395, 0);
        m_explodeObjectAnimator.Play("ExplodeAnimation");
    }

}

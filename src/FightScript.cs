/*
 * Plays a brawl between the player and an NPC, then ends the mission in failure. Awake hides the
 * brawl group and the player image. PlayFightAnimation chooses the NPC head sprite by type,
 * notifies the mission and shows the brawl group. It then loops a DOTween sequence that wobbles
 * the head, hand and foot images of both sides. A second sequence swaps to the player image at 3
 * s, which kills the loop, and opens failure at 4 s.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class FightScript : MonoBehaviour
{
    // Start is called before the first frame update
    public Image m_playerHeadImage;
    public Image m_playerHandImage;
    public Image m_playerFootImage;

    public Image m_npcHeadImage;
    public Image m_npcrHandImage;
    public Image m_npcFootImage;

    public Image m_grieshochImage;

    public MissionBase m_mission;

    public GameObject m_grieshochObject;

    public GameObject m_playerImage;

    /// <summary>
    /// Indexed directly by the type passed to PlayFightAnimation; a type outside the array throws
    /// IndexOutOfRangeException.
    /// </summary>
    public Sprite[] m_headSprite;



    void Start()
    {


    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Runs before Start, so both objects stay hidden until PlayFightAnimation shows them.
    /// </summary>
    private void Awake()
    {
        if (m_grieshochObject)
        {
            m_grieshochObject.SetActive(false);
        }
        if (m_playerImage)
        {
            m_playerImage.SetActive(false);
        }

    }

    public void PlayFightAnimation(int type)
    {
        SoundManager.Instance.PlayEffect(SoundName.fight);
        m_npcHeadImage.sprite = m_headSprite[type];
        // Only type 0 flips the head; the scale is never set back, so a flip stays on this object
        // for later calls.
        if (type == 0)
        {
            m_npcHeadImage.transform.localScale = new Vector3(-1, 1, 1);//战斗场景中chilun的位置和方向，看的是老手的格鲁乔，攻击他
        }
        if (m_mission)
        {
            m_mission.FightBeginAnimation();
        }

        m_grieshochObject.SetActive(true);
        m_playerImage.SetActive(false);

        //格鲁乔整个晃动
        Sequence sequence = DOTween.Sequence();

        // The two appended tweens run one after the other: the head tilts to 10° over 0.2 s, then
        // returns to 0°, so one loop lasts 0.4 s.
        sequence.Append(m_playerHeadImage.transform.DORotate(new Vector3(0, 0, 10), 0.2f)
                                                            );
        sequence.Append(m_playerHeadImage.transform.DORotate(new Vector3(0, 0, 0), 0.2f)
                                                            );
        //格鲁乔
        sequence.Insert(0, m_grieshochImage.transform.DORotate(new Vector3(0, 0, 10), 0.2f));
        // Insert places tweens at absolute times 0 and 0.2 s, so every other part swings in
        // parallel with the head; this image goes to 10° and then to -10°.
        sequence.Insert(0.2f, m_grieshochImage.transform.DORotate(new Vector3(0, 0, -10), 0.2f));

        sequence.Insert(0, m_playerHandImage.transform.DORotate(new Vector3(0, 0, 80), 0.2f));
        sequence.Insert(0.2f, m_playerHandImage.transform.DORotate(new Vector3(0, 0, 100), 0.2f));
        sequence.Insert(0, m_playerFootImage.transform.DORotate(new Vector3(0, 0, 10), 0.2f));
        sequence.Insert(0.2f, m_playerFootImage.transform.DORotate(new Vector3(0, 0, 0), 0.2f));

        //老手

        sequence.Insert(0, m_npcHeadImage.transform.DORotate(new Vector3(0, 0, 10), 0.2f));
        sequence.Insert(0.2f, m_npcHeadImage.transform.DORotate(new Vector3(0, 0, 0), 0.2f));
        // The NPC hand swings between 190° and 170°, which mirrors the player hand's 80°–100°
        // swing about the vertical.
        sequence.Insert(0, m_npcrHandImage.transform.DORotate(new Vector3(0, 0, 190), 0.2f));
        sequence.Insert(0.2f, m_npcrHandImage.transform.DORotate(new Vector3(0, 0, 170), 0.2f));
        sequence.Insert(0, m_npcFootImage.transform.DORotate(new Vector3(0, 0, 10), 0.2f));
        sequence.Insert(0.2f, m_npcFootImage.transform.DORotate(new Vector3(0, 0, 0), 0.2f));

        // The brawl loops until it is replaced by the player image.
        sequence.SetLoops(-1, LoopType.Restart);

        // A separate timeline ends the fight: at t = 3 s it swaps images, and at t = 4 s it opens
        // failure.
        Sequence playerSeq = DOTween.Sequence();
        playerSeq.AppendInterval(3).AppendCallback(() =>
        {
            m_playerImage.SetActive(true);
            m_grieshochObject.SetActive(false);
            // The brawl sequence loops forever (SetLoops(-1)), so it has to be killed here or it
            // would keep rotating hidden images.
            sequence.Kill();
        }).AppendInterval(1).AppendCallback(() =>
        {
            if (m_mission)
            {
                m_mission.OpenFailure();
                playerSeq.Kill();
            }
        });
    }
}

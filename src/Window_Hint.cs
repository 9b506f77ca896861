/*
 * Slides a mission-specific image in, holds it for a second and slides it out while a banner ad is
 * shown, switching the current mission's touch state on for the run and off at the end.
 */
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine;

public class Window_Hint : WindowBase {
	public GameObject m_hintObject;
    public Sprite[] m_bombSprite;
    public Image m_bombImage;

    public void runTextAnimation(MissionName name) {
        AdManager.Instance.ShowBannerAd(false);
        // Captured before the animation so that the end callback calls the same mission object,
        // even if the current mission changes in the meantime.
        MissionBase miss = MissionManager.Instance.m_MissionNow;
        // A Unity object in a condition is false when it is null or destroyed, so both calls are
        // skipped when no mission is running.
        if (miss)
        {
            miss.setTouchLose(true, true);
        }
        m_hintObject.gameObject.SetActive(true);
        // The sprite is chosen by the mission's index, so m_bombSprite needs an entry for each
        // mission shown here.
        m_bombImage.sprite = m_bombSprite[(int)name];
        Sequence tSequence = DOTween.Sequence();
        tSequence.Append(m_hintObject.transform.DOLocalMoveX(0,0.2f));
        tSequence.AppendInterval(1f);
        tSequence.Append(m_hintObject.transform.DOLocalMoveX(-600, 0.2f));
        tSequence.AppendCallback(() =>
        {
            // Moves the image to x 600, off to the right, so the next run slides in from that side
            // again; the sequence itself left it at -600.
            m_hintObject.transform.localPosition = new Vector3(600, m_hintObject.transform.localPosition.y, m_hintObject.transform.localPosition.z);

            m_hintObject.gameObject.SetActive(false);
            if (miss)
            {
                miss.setTouchLose(false, true);
            }
        });


    }
}

/*
 * Lets the player set a two-hand clock: each hand button turns its image back by 30 degrees and
 * passes both angles to Mission15. Start applies the starting angles of 90 and 270.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ClockPop : PopBase
{
    public Image m_hourImage;
    public Image m_minuteImage;
    public Mission15 m_mission;

    int m_hourRotate = 90;

    int m_minuteRotate = 270;


    private void Start()
    {
        SoundManager.Instance.PlayEffect(SoundName.button);
        updateClockTime();
    }


    private void Update()
    {

    }
    public void OnClickHour()
    {
        SoundManager.Instance.PlayEffect(SoundName.button);
        // The hour hand goes 90, 60, 30, 0, and 0 is replaced by 360, so three clicks reach 360.
        // The minute hand, starting at 270, needs nine.
        m_hourRotate = m_hourRotate - 30;
        if (m_hourRotate <= 0)
        {
            m_hourRotate = 360;
        }
        Debug.Log("m_hourRotate" + m_hourRotate);
        updateClockTime();
    }

    public void OnClickMinute()
    {
        SoundManager.Instance.PlayEffect(SoundName.button);
        m_minuteRotate = m_minuteRotate - 30;
        if (m_minuteRotate <= 0)
        {
            m_minuteRotate = 360;
        }
        Debug.Log("m_minuteRotate" + m_minuteRotate);
        updateClockTime();
    }

    void updateClockTime()
    {
        m_minuteImage.transform.DOLocalRotate(new Vector3(0, 0, m_minuteRotate), 0);
        m_hourImage.transform.DOLocalRotate(new Vector3(0, 0, m_hourRotate), 0);
        m_mission.updateClockTime(m_hourRotate, m_minuteRotate);
    }
}

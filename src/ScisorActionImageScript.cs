/*
 * Slides m_InserctTrans left in two one-second steps, to anchored x -200 and then to -400. It logs
 * after each step and opens Window_BackUI when the slide ends.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ScisorActionImageScript : MonoBehaviour
{
    public RectTransform m_InserctTrans;

    public BombPop bombPop;

    Sequence mySequence;

    public MissionBase missionBase;

    public void runAction()
    {
        Debug.Log("runAction");
        // Each call builds a new sequence and overwrites mySequence; an earlier sequence is not
        // killed here.
        mySequence = DOTween.Sequence();
        // DOAnchorPosX animates only the x coordinate of the anchored position; y stays unchanged.
        mySequence.Append(m_InserctTrans.DOAnchorPosX(-200, 1)).AppendCallback(() =>
          {
              Debug.Log("AppendCallback");
          }).Append(m_InserctTrans.DOAnchorPosX(-400, 1)).AppendCallback(() =>
            {
                Debug.Log("m_InserctTrans AppendCallback");
                WindowManager.Instance.OpenWindow<Window_BackUI>(WindowName.Window_BackUI).Open(true);//打开陪伴之窗
            });
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}

using UnityEngine;
using UnityEngine.UI;

public class BoomAnimationScript : MonoBehaviour
{
    public RectTransform m_InserctTrans;
    // Start is called before the first frame update

    public void beginAction()
    {
        Debug.Log("beginAction。。。。。。。。。。。。。。。。");
    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}

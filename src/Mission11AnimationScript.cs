/*
 * Relays calls to mission11: each end hook calls the matching Mission11 method, FightEndAnimation
 * goes to PlayerMoveEndAnimation, and KissAnimation only plays the kissShake sound.
 */
using UnityEngine;
using DG.Tweening;

public class Mission11AnimationScript : MonoBehaviour
{
    /// <summary>
    /// Must be assigned, because every forwarding method uses it.
    /// </summary>
    public Mission11 mission11;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public void BannerEndAnimation()
    {
        mission11.BannerEndAnimation();
    }
    public void KissAnimation()
    {
        SoundManager.Instance.PlayEffect(SoundName.kissShake);

    }
    public void KissEndAnimation()
    {
        mission11.KissEndAnimation();
    }
    public void WhiteMatterEndAnimation()
    {
        mission11.WhiteMatterEndAnimation();
    }
    public void SauceEndAnimation()
    {
        mission11.SauceEndAnimation();
    }

    public void FightEndAnimation()
    {
        mission11.PlayerMoveEndAnimation();
    }
    public void ThrowMoneyEndAnimation()
    {
        mission11.ThrowMoneyEndAnimation();
    }
}

/*
 * Plays a one-shot overlay. PlayerAnima activates it, sets the frame sprite, starts the Animation
 * and every particle system, and stores the callback. AnimaCompleteEvent invokes that callback and
 * hides the object again.
 */
using Core;
using UnityEngine;



/// <summary>
/// 精灵突破管理
/// </summary>
public class HeroQualityUpAnimaControl : MonoBehaviour
{
    [SerializeField]
    protected Animation anima;
    [SerializeField]
    protected ParticleSystem[] particles;
    [SerializeField]
    protected UIImage heroFrame;

    private CallBack0 callback;
    /// <summary>
    /// 动画结束事件
    /// </summary>
    public void AnimaCompleteEvent() {
        if (callback != null) {
            callback();
        }
        this.gameObject.SetActive(false);
    }
    /// <summary>
    /// 播放动画
    /// </summary>
    /// <param name="sp"></param>
    /// <param name="cb"></param>
    public void PlayerAnima(Sprite sp, CallBack0 cb) {
        this.gameObject.SetActive(true);
        heroFrame.sprite = sp;
        anima.Play();
        for (int i = 0; i < particles.Length; i++) {
            particles[i].Play();
        }
        // Stored after playback starts, and a later call replaces it, so only the latest callback
        // is invoked on completion.
        callback = cb;
    }
}

/*
 * Spawns the unlock effect prefab under the UI custom root and shows the given hero's bust sprite
 * in it. The instance destroys itself when AnimaComplete runs and unloads the prefab file when it
 * is destroyed.
 */
using Core;
using UnityEngine;

/// <summary>
/// 精灵解锁动画管理
/// </summary>
public class HeroUnlockAnima : MonoBehaviour
{
   
    /// <summary>
    /// 武将头像
    /// </summary>
    [SerializeField]
    protected UIImage heroIcon = null;
    /// <summary>
    /// 解锁的精灵
    /// </summary>
    private Hero hero = null;

    private void Start()
    {
        // Unity runs Start after Instantiate returns, so the hero assigned by Show is already set
        // here. A null hero leaves the icon unchanged.
        if(hero!=null)
            heroIcon.sprite = ResourceManager.Instance.GetAsset<Sprite>(hero.t_bust);
    }

    /// <summary>
    /// 动画播放结束
    /// </summary>
    public void AnimaComplete() {
        Destroy(this.gameObject);
    }

    private void OnDestroy()
    {
        ResourceManager.Instance.UnloadFile("Atlas/Anima/Animation/Hero/PieceToOne/effect_hero_unlock.prefab");
    }

    /// <summary>
    /// 精灵解锁动画
    /// </summary>
    public static void Show(Hero hero) {
        GameObject p = ResourceManager.Instance.InstantiateSync<GameObject>("Atlas/Anima/Animation/Hero/PieceToOne/effect_hero_unlock.prefab");
        p.transform.SetParent(UIManager.Instance.CustomRoot,false);
        p.GetComponent<HeroUnlockAnima>().hero = hero;
    }
}

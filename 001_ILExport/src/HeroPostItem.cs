/*
 * Displays a hero's card. Assigning Hero refreshes the state text, bust portrait, name and level,
 * the two quality backgrounds, the star row and the country icon, loading every sprite by name
 * through ResourceManager. Create instantiates the prefab under a parent, places it first among
 * its siblings and assigns the hero, which triggers that refresh. The help button opens a tips
 * popup with the hero's description, placed at the button's screen position.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;


public class HeroPostItem : MonoBehaviour
{
    /// <summary>
    /// 英雄品阶背景图片
    /// </summary>
    [SerializeField]
    protected UIImage qualityBg = null;

    /// <summary>
    /// 头像
    /// </summary>
    [SerializeField]
    protected UIImage head_icon = null;

    /// <summary>
    /// 英雄状态
    /// </summary>
    [SerializeField]
    protected Text heroStateTxt = null;

    /// <summary>
    /// "星级"背景
    /// </summary>
    [SerializeField]
    protected UIImage qualitySubBg = null;

    /// <summary>
    /// 国家图标
    /// </summary>
    [SerializeField]
    protected UIImage countryIcon = null;

    /// <summary>
    /// 星级
    /// </summary>
    [SerializeField]
    protected Image[] stars = null;

    /// <summary>
    /// 帮助
    /// </summary>
    [SerializeField]
    protected UIButton helpBtn = null;

    [SerializeField]
    protected Text name_txt = null;

    private Hero m_hero;

    public Hero Hero
    {
        get
        {
            return this.m_hero;
        }
        set
        {
            this.m_hero = value;
            // The setter redraws at once, and UpdateInfo reads the hero's fields directly, so Hero
            // must not be assigned null.
            this.UpdateInfo();
        }
    }

    public void UpdateInfo()
    {
        if (m_hero.IsBattle())
        {
            heroStateTxt.text = Language.Trans("战斗中");
        }
        else
        {
            heroStateTxt.text = Language.Trans("空闲");
        }
        head_icon.sprite = ResourceManager.Instance.GetAsset<Sprite>(this.Hero.t_bust);
        name_txt.text = Language.Trans("{arg0}Lv.{arg1}", Hero.Name, Hero.Level);
        qualityBg.sprite = ResourceManager.Instance.GetAsset<Sprite>(this.Hero.GetQualityBackground());
        // Quality is offset by one in the sprite name, so Quality 0 loads hero_qualitySubbg_1.
        qualitySubBg.sprite = ResourceManager.Instance.GetAsset<Sprite>("hero_qualitySubbg_" + (this.Hero.Quality + 1));
        // The stars array needs at least five entries. Star i is shown while i is below t_Rating,
        // so a rating of 3 lights stars 0 to 2 and hides 3 and 4.
        for (int i = 0; i < 5; i++)
        {
            stars[i].enabled = i < this.Hero.t_Rating;
        }
        // The Country config is looked up by t_country, and its Icon field names the sprite to
        // load.
        countryIcon.sprite = ResourceManager.Instance.GetAsset<Sprite>(BaseConfig<Country, CountryFactory>.GetConfig(this.Hero.t_country).Icon);
    }

   
    /// <summary>
    /// 帮助说明
    /// </summary>
    public void HelpButtonClick()
    {
        TipsDescCoontrol.Show(m_hero.Desc, m_hero.Name, UIManager.Instance.UICamera.WorldToScreenPoint(helpBtn.transform.position), 0, 70, TextAnchor.UpperLeft);
    }

    public static GameObject Create(Hero hero, Transform t)
    {
        GameObject go = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Hero/HeroPostItem.prefab");
        go.transform.SetParent(t, false);
        // Moving the card to the first sibling index places each newly created card ahead of the
        // cards already under the same parent.
        go.transform.SetAsFirstSibling();
        go.GetComponent<HeroPostItem>().Hero = hero;

        return go;
    }
}

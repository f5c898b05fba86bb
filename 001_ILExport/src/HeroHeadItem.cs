/*
 * Shows a hero portrait on a quality background and redraws it whenever Hero is assigned;
 * TouchEnabled switches whether the background receives raycasts. With no hero, backgroundType
 * picks the placeholder background: 0 uses one sprite and any other value uses another.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;

public class HeroHeadItem : MonoBehaviour {

    [SerializeField]
    protected Core.UIImage background = null;
    [SerializeField]
    private Core.UIImage headIcon = null;
    [SerializeField]
    protected byte backgroundType = 0;
    protected Hero _hero = null;

    public Hero Hero{
        set{
            _hero = value;
            this.UpdateDisplay();
        }
        get{
            return _hero;
        }
    }

    /// <summary>
    /// Virtual so subclasses can draw differently; the hero branch also forces the icon to 110 by
    /// 110, raised by 6, whatever the prefab layout was.
    /// </summary>
    public virtual void UpdateDisplay() {
        if (_hero == null) {
            switch(backgroundType){
                case 0:
                    background.sprite = ResourceManager.Instance.GetAsset<Sprite>("pb_propbg_01");
                    break;
                default:
                    background.sprite = ResourceManager.Instance.GetAsset<Sprite>("pb_heroIconbg");
                    break;

            }
            headIcon.sprite = ResourceManager.Instance.GetAsset<Sprite>("empty");

        } else {
            // Hero quality 0 loads "pb_propbg_01".
            background.sprite = ResourceManager.Instance.GetAsset<Sprite>("pb_propbg_0" + (_hero.Quality + 1));
			headIcon.preserveAspect = true;
            headIcon.sprite = ResourceManager.Instance.GetAsset<Sprite>(_hero.t_bust);
            RectTransform transform = headIcon.transform as RectTransform;
            transform.sizeDelta = new Vector2(110, 110);
            transform.anchoredPosition = new Vector2(0, 6);
        }
        
		background.raycastTarget = this.TouchEnabled;
    }

    /// <summary>
    /// The flag is stored in background.raycastTarget, so the property holds no state of its own.
    /// </summary>
    public bool TouchEnabled {
        set {
            if (background.raycastTarget == value) return;
            background.raycastTarget = value;
        }
        get { return background.raycastTarget; }
    }

	public void TouchHandler(){
    }

    static public HeroHeadItem Create(Hero hero) {
        var go = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Common/Hero/HeroHeadItem.prefab");
        var ins = go.GetComponent<HeroHeadItem>();
        ins.Hero = hero;
        return ins;
    }
}

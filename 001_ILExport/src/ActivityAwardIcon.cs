/*
 * Wraps an AwardIcon as an activity reward slot with a count text and a star display. The static
 * Create loads the prefab under a parent and then sets anchor, count visibility, glow, award data
 * and scale in that order. Setting Award shows stars for Hero and HeroEquip values and a "×"
 * quantity text for any other value. Scale resizes the whole icon while counter-scaling the count
 * text so that text keeps its size.
 */
using UnityEngine;
using Core;
using UnityEngine.UI;

public class ActivityAwardIcon : MonoBehaviour
{

    [Header("奖励图标"), SerializeField]
    protected AwardIcon m_icon = null;

    [Header("物品数量"), SerializeField]
    protected UIText m_count = null;

    [Header("星级对象"), SerializeField]
    protected StarLevelComponent m_star = null;

    [Header("显示数量"), SerializeField]
    private bool showCount = false;

    private IconAnchor anchor = IconAnchor.MiddleCenter;

    [Header("尺寸比例"), SerializeField]
    protected float scale = 1;

    public IconAnchor Anchor
    {
        get
        { return anchor; }
        set
        {
            anchor = value;
            // Reapplies the anchor to the RectTransform at once; storing the field alone would not
            // move the icon.
            SetAnchor();
        }
    }
    public bool Light
    {
        get
        {
            return Icon.IsAnima;
        }

        set
        {
            // Returns early when the state already matches, so setting the same value again does
            // not restart or stop the animation.
            if (Icon.IsAnima == value) return;
            if (value)
                Icon.ShowAnima(0.8f);
            else
                Icon.HideAnima();
        }
    }

    void Start()
    {
        // Hands the current local scale to the inner icon's count sizing.
        Icon.SetCountScale(transform.localScale);

    }

    public void HideAwardNumer()
    {
        m_count.gameObject.SetActive(false);
    }


    private void SetAnchor()
    {
        var rt = transform as RectTransform;
        var value = (int)anchor;
        // Maps the enum value onto a 3x3 grid in steps of 0.5: the column is value % 3 and the row
        // is value / 3, so a value of 5 gives x = 2 * 0.5 = 1 and y = 1 * 0.5 = 0.5.
        Vector2 p = new Vector2((value % 3) * 0.5f, (value / 3) * 0.5f);
        // Anchors and pivot share one point, so the icon sits exactly at that spot of its parent.
        rt.anchorMin = p;
        rt.anchorMax = p;
        rt.pivot = p;
    }



    public bool ShowCount
    {
        get
        {
            return showCount;
        }

        set
        {
            // Toggles only the count object; its text is left as it was.
            m_count.gameObject.SetActive(value);
            showCount = value;
        }
    }

    public void SetCount(int count)
    {
        // Shows the count regardless of the ShowCount setting.
        m_count.gameObject.SetActive(true);
        m_count.text = "×" + count;
    }

    public IDataDisplayIcon Award
    {
        get
        {
            return m_icon.Award;
        }

        set
        {
            m_icon.Award = value;
            // A null award only clears the inner icon; the count and stars keep their previous
            // state.
            if (value != null)
            {
                int star = 0;

                if (value is Hero)
                {
                    star = (value as Hero).t_Rating;
                }
                else if (value is HeroEquip)
                {
                    star = (value as HeroEquip).t_rating;
                }
                else
                {
                    // Any other award shows its quantity and hides the stars; the return skips the
                    // star setup below and leaves count visibility to ShowCount.
                    m_count.text = "× " + value.GetCount();
                    m_star.gameObject.SetActive(false);
                    return;
                }
                // Hero and HeroEquip hide the count and display their rating as the star count.
                m_count.gameObject.SetActive(false);
                m_star.Count = star;
            }
        }
    }

    public float Scale
    {
        get
        {
            return scale;
        }

        set
        {
            scale = value;
            transform.localScale = new Vector3(scale, scale, 1);
            // The inverse factor keeps the count text at its original size; at scale 0.8 the text
            // gets 1 / 0.8 = 1.25.
            m_count.transform.localScale = new Vector3(1 / scale, 1 / scale, 1);
        }
    }

    public void SetGray(bool gray, bool all = true)
    {
        m_icon.GetComponent<UIImage>().SetGray(gray, all);
    }

    public AwardIcon Icon
    {
        get
        {
            return m_icon;
        }
    }
    public static ActivityAwardIcon Create(Transform parent, IDataDisplayIcon data, float scale = 1, bool light = false, bool showCount = false, bool click = false, IconAnchor anchor = IconAnchor.MiddleCenter)
    {
        var item = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Activity/Award/ActivityAwardIcon.prefab", parent).GetComponent<ActivityAwardIcon>();
        // Award is set after ShowCount, so Hero and HeroEquip data hide the count even when
        // showCount is true.
        item.Anchor = anchor;
        item.ShowCount = showCount;
        item.Light = light;
        item.Award = data;
        item.Scale = scale;
        item.Icon.SetCountScale(new Vector3(scale, scale, 1));
        // Click handling on the inner icon is on only when click is true.
        item.Icon.TouchEnabled = click;
        return item;
    }

}

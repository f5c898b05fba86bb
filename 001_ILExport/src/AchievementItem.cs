/*
 * Draws one achievement row in the list, with its name, a progress text and either a claim button
 * or a go button. Assigning the Achievement property redraws the row. Create builds the row from
 * its prefab, attaches it to a parent and assigns the achievement. The claim button sends an
 * RqtAchievementReward request for the current achievement.
 */
using UnityEngine;
using UnityEngine.UI;
using Core;

public class AchievementItem : MonoBehaviour
{
    #region UI变量
    [SerializeField]
    private UIImage gray = null;
    [SerializeField]
    private UIText title = null;
    [SerializeField]
    private UIText value = null;
    [SerializeField]
    private UIButton completedButton = null;
    [SerializeField]
    private UIButton goButton = null;
    #endregion

    private Achievement _achievement;
    public Achievement Achievement
    {
        get { return _achievement; }
        set
        {
            _achievement = value;
            // Redrawing in the setter means the caller only has to assign the achievement. Create
            // relies on this, so the row is complete when Create returns.
            UpdateDisplay();
        }
    }

    private void Awake()
    {
        completedButton.onClick.AddListener(Recive);
        goButton.onClick.AddListener(Go);
    }

    void Recive()
    {
        new RqtAchievementReward(this.Achievement).Exec();
    }

    void Go()
    {
        TipsCoontrol.Show("点击前往，暂未实现！", 24);
    }


    private void UpdateDisplay()
    {
        title.text = this.Achievement.Name;
        int v = Achievement.Value;
        // Picks one of two translation keys by Completed. Both are given Value and GetValue() as
        // format arguments.
        value.text = Language.Trans(this.Achievement.Completed ? "##8223" : "##8224", v, this.Achievement.GetValue());

        bool completed = this.Achievement.Completed;
        // Exactly one of the two buttons is visible: claim when Completed, go otherwise.
        completedButton.gameObject.SetActive(completed);
        goButton.gameObject.SetActive(!completed);

        if(this.Achievement.Over)
        {
            gray.SetGray(true, true);
            completedButton.SetGray(true, true);
        }
    }

    public static AchievementItem Create(Transform parent, Achievement achievement)
    {
        GameObject go = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Achievement/AchievementItem.prefab");
        AchievementItem item = go.GetComponent<AchievementItem>();        
        item.transform.SetParent(parent, false);
        // Assigned after SetParent, so the first UpdateDisplay runs on a row already placed under
        // the parent.
        item.Achievement = achievement;

        return item;
    }
}

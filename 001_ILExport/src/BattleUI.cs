/*
 * Drives the battle overlay. Start labels the two player panels with the attacker and defender
 * from BattleManager. UIAction plays the opening: it pauses battle events, zooms the model camera,
 * slides the top bar and skip button into place, and restarts events after 2 seconds. During the
 * fight, SetHp and ShowMorale reflect battle state, and ShowResult picks a result panel by battle
 * type. WorldToUGui turns a model-camera world position into UI-camera space through screen
 * coordinates.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Core;

public class BattleUI : TimerComponent
{
    RectTransform skipBtnRect = null;
    [SerializeField]
    UIYunScript yunScript = null;
    [SerializeField]
    RectTransform topRect = null;
    [SerializeField]
    BattlePlayerItem leftItem = null;
    [SerializeField]
    BattlePlayerItem rightItem = null;
    [SerializeField]
    UIButton skipBtn = null;
    [SerializeField]
    Camera modelCamera = null;
    [SerializeField]
    Camera uiCamera = null;
    [SerializeField]
    Transform fightScene = null;

    Vector3 v3 = new Vector3(1780.08f, 137.87f, -152.51f);

    Vector3 r3 = new Vector3(35f, -12f, 0f);

    

    void Start()
    {
        skipBtnRect = skipBtn.transform as RectTransform;
        // The serialized topRect is replaced here by the child named TopRect.
        topRect = transform.Find("TopRect").GetComponent<RectTransform>();

        skipBtn.onClick.AddListener(SkipClick);

        leftItem.InitData(BattleManager.Instance.GetArmyName(BattleEnumManager.CampEnum.Attacker),
            BattleManager.Instance.GetArmyHero(BattleEnumManager.CampEnum.Attacker).t_roundness);
        rightItem.InitData(BattleManager.Instance.GetArmyName(BattleEnumManager.CampEnum.Defender),
            BattleManager.Instance.GetArmyHero(BattleEnumManager.CampEnum.Defender).t_roundness);
    }

	void Update () {
		
	}

    public void SetHp(BattleEnumManager.CampEnum camp,int value)
    {
        GetPlayerItem(camp).SetHp(value);
    }



    public void UIAction()
    {
        // Events stay halted through the 2-second intro and resume in the last callback below.
        Core.SingletonBehaviour<BattleEventControl>.Instance.IsStart = false;
        yunScript.Run(() =>
        {
            // The cloud effect destroys its own object once its run completes, so UIAction can use
            // it only once.
            Destroy(yunScript.gameObject);
        });

        Sequence sequence = DOTween.Sequence();
        sequence.AppendCallback(() =>
        {
            // The camera zoom, the top bar and the skip button all tween for 2 s, which matches
            // the interval that follows.
            sequence.Append(modelCamera.DOFieldOfView(8f, 2f));
            topRect.DOAnchorPos(new Vector2(0f, -20f),2f);
            skipBtnRect.DOAnchorPos(new Vector2(0f,0f), 2f);
        });
        sequence.AppendInterval(2.0f);
        sequence.AppendCallback(() =>
        {
            Core.SingletonBehaviour<BattleSoundManager>.Instance.PlayShout();
            Core.SingletonBehaviour<BattleEventControl>.Instance.IsStart = true;
        });

    }

    public void ShowResult(bool isVictory)
    {
        // Hiding the skip button keeps it from ending the battle a second time while the result
        // shows.
        skipBtnRect.gameObject.SetActive(false);

        // Battle types other than the two cases listed show no result panel.
        switch (BattleManager.Instance.Type)
        {
            case BattleManager.BattleType.Default:
                BattleResultPanel panel = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Battle/ResultPanel.prefab").GetComponent<BattleResultPanel>();
                panel.transform.SetParent(this.transform, false);
                panel.SetResult(isVictory);
                break;
            case BattleManager.BattleType.ChapterBattle:
                ChapterResultPanel.Creat(this.transform, isVictory);
                break;
        }
    }

    public  void ShowMorale(FightMoraleModel moraleModel,Vector3 cavalryPs)
    {
        // Morale in the Normal state shows nothing; only other states spawn the floating icon.
        if (moraleModel.MoraleState == BattleEnumManager.MoraleEnum.Normal)
        {
            return;
        }
        GameObject moraleObj = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Battle/Morale.prefab");
        RectTransform moraleRect = moraleObj.GetComponent<RectTransform>();
        moraleObj.transform.parent = this.transform;

        // Only the vertical part of the unit's projected position is used; the icon stays centred
        // horizontally.
        float yy = this.WorldToUGui(cavalryPs).y;

        Vector3 loc = moraleRect.localPosition;
        // Local z is zeroed after reparenting so the icon sits on the canvas plane.
        loc.z = 0f;
        moraleRect.localPosition = loc;

        moraleRect.anchoredPosition = new Vector2(0f, yy);

        Sequence yunSequence = DOTween.Sequence();

        if (moraleModel.MoraleState == BattleEnumManager.MoraleEnum.Down)
        {
            Sprite sprite = ResourceManager.Instance.GetAsset<Sprite>("fight_icon_07");
            UIImage image = moraleObj.GetComponent<UIImage>();
            image.sprite = sprite;
            // Falling morale swaps in a different sprite and drifts 100 units down, for example
            // from y=40 to y=-60 over 2 s; other states drift 100 up.
            yunSequence.Append(moraleRect.DOAnchorPosY(yy - 100f,2f));
        }
        else
        {
            yunSequence.Append(moraleRect.DOAnchorPosY(yy+100f, 2f));
        }

        yunSequence.AppendCallback(() =>
        {
            // The icon is removed 1 s after its 2 s drift, so it lives about 3 s in all.
            Destroy(moraleObj, 1f);
        });
    }

    public Vector2 WorldToUGui(Vector3 worldPos)
    {
        Vector2 vector;
        Vector3 pos = modelCamera.WorldToScreenPoint(worldPos);
        
        // Screen depth is dropped before the point is mapped back through the UI camera.
        pos.z = 0f;
        vector = uiCamera.ScreenToWorldPoint(pos);
        return vector;
    }

    BattlePlayerItem GetPlayerItem(BattleEnumManager.CampEnum camp)
    {
        // Attacker maps to the left panel; any other camp value falls through to the right one.
        if(camp == BattleEnumManager.CampEnum.Attacker)
        {
            return leftItem;
        }
        return rightItem;
    }

    /// <summary>
    /// 跳过
    /// </summary>
    public void SkipClick()
    {
        BattleWorldScene.Instance.GameOver();
    }
}

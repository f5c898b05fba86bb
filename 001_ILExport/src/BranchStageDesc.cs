/*
 * Shows one clickable stage entry, made up of the stage's number text, a selected marker and a
 * started marker. Create instantiates the prefab under a parent, assigns the model (which redraws
 * the entry), stores the click callback, clears the selection and sets the width. A press on the
 * description button passes the model to that callback. Selection is only ever set from outside,
 * through Selectd.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;

public class BranchStageDesc : MonoBehaviour
{
    [Header("阶段选中状态")]
    [SerializeField]
    private GameObject m_state = null;
    [Header("阶段描述")]
    [SerializeField]
    private UIText m_desc = null;

    [Header("描述按钮")]
    [SerializeField]
    private UIButton m_descBtn = null;

    [Header("阶段提示")]
    [SerializeField]
    private GameObject m_choosed = null;

    private CallBack<BranchStageModel> call = null;

    private BranchStageModel model = null;

    /// <summary>
    /// The selection state lives in the marker object's active flag, with no separate field.
    /// </summary>
    public bool Selectd
    {
        get
        {
            return m_state.activeSelf;
        }

        set
        {
            m_state.SetActive(value);
        }
    }

    private void Awake()
    {
        m_descBtn.onClick.AddListener(OnClick);
    }

    public BranchStageModel Model
    {
        get
        {

            return model;
        }

        set
        {
            // Every assignment redraws, so the model must be non-null because UpdateTime reads its
            // StartTime.
            model = value;

            UpdateDisplay();
        }
    }

    private void UpdateDisplay()
    {
        m_desc.text = Language.Trans("##8709", model.Stage);

        UpdateTime();
    }

    public void UpdateTime()
    {
        int t = ServerDateSync.Instance.ServerUTC;

        // The started flag comes on once server time reaches the stage start time and is only
        // refreshed when UpdateTime is called.
        m_choosed.SetActive(model.StartTime <= t);

    }
    public void OnClick()
    {
        // Does nothing if no callback was given.
        call?.Invoke(model);
    }

    public static BranchStageDesc Create(Transform parent, BranchStageModel model, CallBack<BranchStageModel> call, float width)
    {
        BranchStageDesc desc = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Activity/CommonActivity/BranchStage/BranchStageDesc.prefab", parent, false).GetComponent<BranchStageDesc>();

        // The model is assigned first because the setter draws the text and marker right away. The
        // callback and the cleared selection follow.
        desc.Model = model;
        desc.call = call;
        desc.Selectd = false;
        (desc.transform as RectTransform).SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, width);
        return desc;
    }
}

/*
 * Lets the player pick a level on a progress control and reports the choice to whoever subscribed
 * to SelectOverEvent. Create instantiates the prefab. SetData sets the control's maximum, moves
 * the arrow and records the index the choice came from. Reset shows the panel again and resets the
 * control. The confirm button hides the panel and then raises SelectOverEvent with the recorded
 * index and the selected value.
 */
using System;
using Core;
using Lang = Core.Language;
using UnityEngine.UI;
using UnityEngine;
using HotIL;
public class MapLevelSelectPanel : MonoBehaviour
{
    /// <summary>
    /// Receives the index given to SetData and the progress panel's SelectValue, in that order.
    /// </summary>
    public Action<int, int> SelectOverEvent;

    [SerializeField]
    private UIImage arrow_Img = null;
    [SerializeField]
    private UIButton sure_Btn = null;
    [SerializeField]
    private MapProgressPanel progressPanel = null;
    public MapProgressPanel ProgressPanel { get { return progressPanel; } }
    private int fromIndex;

    private void Start()
    {
        this.sure_Btn.onClick.AddListener(SureOnClick);
    }

    private void Update()
    {
    }

    private void SureOnClick()
    {
        // The panel is hidden before the event is raised, so a handler that calls Reset shows it
        // again.
        this.gameObject.SetActive(false);
        this.SelectOverEvent(this.fromIndex, this.progressPanel.SelectValue);
    }

    public void Reset()
    {
        this.gameObject.SetActive(true);
        this.progressPanel.Reset();
    }

    public void ChangeValueBack()
    {
    }


    /// <summary>
    /// The panel is not parented here; the caller places it.
    /// </summary>
    public static MapLevelSelectPanel Create()
    {
        GameObject NewThing = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Map/MapLevelSelect_Panel.prefab", null, false);
        MapLevelSelectPanel item = NewThing.GetComponent<MapLevelSelectPanel>();
        return item;
    }

    /// <summary>
    /// 给自己信息
    /// </summary>
    public void SetData(int index, int maxLevel)
    {
        this.progressPanel.MaxValue = maxLevel;
        // The arrow's x position follows the index's parity and its y is kept. Index 4 puts it at
        // -145 and index 3 at 155.
        if (index % 2 == 0)
            this.arrow_Img.rectTransform.anchoredPosition = new Vector2(-145, this.arrow_Img.rectTransform.anchoredPosition.y);
        else
            this.arrow_Img.rectTransform.anchoredPosition = new Vector2(155, this.arrow_Img.rectTransform.anchoredPosition.y);
        this.fromIndex = index;
    }
}

/*
 * A side panel for editing a chapter map. Start clones the `mode` template once per
 * ChapterUnitEditor config entry into a radio button group, and ButtonGroupHandler records the
 * picked button in Select. SetMap fills the inputs from a map and hands the map to
 * ChapterScene.mapContainer. The confirm buttons parse the inputs and forward them to that
 * container. The ID panel edits the ID of one ChapterItemData in place.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Core;
using System.Collections.Generic;

public class ChapterEditorTool : MonoBehaviour
{
    /// <summary>
    /// Instance is set in Awake and cleared in OnDestroy, so it is null before Awake and after the
    /// panel is destroyed.
    /// </summary>
    public static ChapterEditorTool Instance;

    [SerializeField]
    protected Buttongroup buttonGroup;
    [SerializeField]
    protected ChapterEditorButton mode;
    [SerializeField]
    protected RectTransform content;
    [SerializeField]
    protected InputField widthInput;
    [SerializeField]
    protected InputField heightInput;
    [SerializeField]
    protected InputField enterXInput;
    [SerializeField]
    protected InputField enterYInput;
    [SerializeField]
    protected InputField treeInput;
    [SerializeField]
    protected InputField sidInput;
    [SerializeField]
    protected InputField idInput;
    [SerializeField]
    protected GameObject idPanel;


    private ChapterMapEditor map;
    private ChapterItemData selectData;
    private bool isShow = false;

    public ChapterEditorButton Select;

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {

        buttonGroup.listener += ButtonGroupHandler;
        Dictionary<ushort, ChapterUnitEditor> units = BaseConfig<ChapterUnitEditor, ChapterUnitEditorEditorFactory>.CreateEntities();
        // Button indices start at 2 and rise by one per unit. With three units they get 2, 3 and
        // 4.
        int i = 2;
        foreach (KeyValuePair<ushort, ChapterUnitEditor> item in units)
        {
            // Passing false keeps the template's local layout under content.
            GameObject go = GameObject.Instantiate(mode.gameObject, content, false);
            go.GetComponent<ChapterEditorButton>().Data = item.Value;
            RadioButton btn = go.GetComponent<RadioButton>();
            btn.Index = i++;
            buttonGroup.AddButton(btn);
        }
    }


    public void SetMap(ChapterMapEditor map = null)
    {
        // A null argument yields a new ChapterMapEditor. SaveConfirmClick uses map, so SetMap must
        // run before it.
        this.map = map ?? new ChapterMapEditor();


        widthInput.text = this.map.Width.ToString();
        heightInput.text = this.map.Height.ToString();

        enterXInput.text = this.map.EnterX.ToString();
        enterYInput.text = this.map.EnterY.ToString();

        // A Sid of 0 leaves the field empty instead of showing "0".
        if (this.map.Sid > 0)
        {
            sidInput.text = this.map.Sid.ToString();
        }
        else
        {
            sidInput.text = "";
        }


        this.map.InitAstar();
        ChapterScene.mapContainer.EditorSetMap(this.map);
    }

    public void SwitchButtonClick()
    {
        Vector2 vector = (transform as RectTransform).anchoredPosition;
        // isShow is flipped after the move, so the first click moves the panel to -350. This is
        // the opposite order from ChapterEditorLoad.
        if (isShow)
        {
            vector.x = 0;
        }
        else
        {
            vector.x = -350;
        }

        (transform as RectTransform).anchoredPosition = vector;
        isShow = !isShow;
    }

    public void SizeConfirmClick()
    {
        // int.Parse throws on empty or non-numeric text, and then the container is not called.
        int width = int.Parse(widthInput.text);
        int height = int.Parse(heightInput.text);
        ChapterScene.mapContainer.EditorSetSize(width, height);
    }

    public void EnterConfirmClick()
    {
        int x = int.Parse(enterXInput.text);
        int y = int.Parse(enterYInput.text);
        ChapterScene.mapContainer.EditorSetEnterPoint(x, y);
    }

    public void TreePlantConfirm()
    {
        ChapterScene.mapContainer.EditorRandomTree(int.Parse(treeInput.text));
    }

    public void LoadConfigConfirmClick()
    {
        ushort sid = ushort.Parse(sidInput.text);
        // An sid of 0 loads nothing. An empty field makes ushort.Parse throw.
        if (sid > 0)
        {
            SetMap(new ChapterMapEditor(sid));
        }
    }

    public void IDPanleClick()
    {
        idPanel.SetActive(false);
        // Clearing selectData means IDinputEndEditor has no target until ShowIDPanel runs again.
        selectData = null;
    }

    public void IDinputEndEditor(string text)
    {
        // This writes into the object that was passed to ShowIDPanel, so the item changes
        // directly.
        selectData.ID = int.Parse(idInput.text);
    }

    public void ShowIDPanel(ChapterItemData itemNodex, Vector2 pos)
    {
        idPanel.SetActive(true);

        Vector2 vector;
        // The screen point is converted into idPanel's local space through the UI camera, and the
        // input is placed there.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(idPanel.transform as RectTransform, pos,
            UIManager.Instance.UICamera,
            out vector);

        (idInput.transform as RectTransform).anchoredPosition = vector;
        selectData = itemNodex;
        idInput.text = selectData.ID.ToString();
    }

    public void SaveConfirmClick()
    {
        map.SaveMap();
    }

    public void ButtonGroupHandler(RadioButton btn)
    {
        // Select becomes null if the clicked button has no ChapterEditorButton.
        Select = btn.GetComponent<ChapterEditorButton>();
    }

    private void OnDestroy()
    {
        Instance = null;
    }
}

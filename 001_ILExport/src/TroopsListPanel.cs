/*
 * Lists all troop formations as NormalizeTroopsItem cards inside a scroll view. Clicking a card
 * opens TroopsSettingWindow for that formation. Start creates one item per entry of
 * GetNormalizeTroopsList. Later commands refresh those items in place.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Core;

public class TroopsListPanel : CmdComponent
{
    [SerializeField]
    protected ScrollRect m_scrollView = null;

    private List<NormalizeTroopsItem> m_items = null;

    private void Start()
    {

        this.RegistCmd("Troops_Update");
        this.RegistCmd("PlayerLogin");
        this.RegistCmd("Building_BuildComplete");
        this.RegistCmd("Building_BuildCompleteByCoin");

        m_items = new List<NormalizeTroopsItem>();

        List<NormalizeTroops> list = Player.Instance.BattalionMgr.GetNormalizeTroopsList();

        for (int i = 0; i < list.Count; i++)
        {
            NormalizeTroopsItem item = NormalizeTroopsItem.Create(list[i]);
            item.transform.SetParent(m_scrollView.content, false);
            item.Listener += TroopsItemClick;

            m_items.Add(item);
        }
    }

    void TroopsItemClick(byte tp, NormalizeTroopsItem item)
    {
        UIManager.Instance.ShowWindow(WINDOW_DEF.TroopsSettingWindow, TroopsSettingWindow.TYPE_DEFAULT, item.Troops);
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        if (cmd == "Troops_Update")
        {
            // Troops_Update carries the formation ID as a byte. Only the first item with that ID
            // is redrawn.
            byte id = (byte)args[0];
            for (int i = 0; i < m_items.Count; i++)
            {
                if (m_items[i].Troops.ID == id)
                {
                    m_items[i].UpdateDisplay();
                    break;
                }
            }
        }
        else if (cmd == "PlayerLogin" || cmd == "Building_BuildComplete" || cmd=="Building_BuildCompleteByCoin")
        {
            // On login or when a building finishes, item i is given list entry i again. No items
            // are added or removed, so the item count stays as it was created in Start.
            List<NormalizeTroops> list = Player.Instance.BattalionMgr.GetNormalizeTroopsList();

            for (int i = 0; i < m_items.Count; i++)
            {
                m_items[i].Troops = list[i];
            }
        }
    }

    public static GameObject ShowGameObject(Transform parent)
    {
        GameObject go = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Battalion/TroopsListPanel.prefab");
        go.transform.SetParent(parent, false);
        go.transform.SetAsFirstSibling();

        return go;
    }

}

/*
 * Shows one page at a time under this object, keyed by a byte type. ShowPanel creates a page the
 * first time its type is requested, by finding the type in prefabKey and loading the URL at the
 * same position in prefabUrl, and caches it in panelDy. It then activates and shows only that page
 * and deactivates every other cached one.
 */
using UnityEngine;
using Core;
using System.Collections.Generic;


public class PageGroupPanel : MonoBehaviour
{
    [SerializeField] List<byte> prefabKey = null;

    [SerializeField] List<string> prefabUrl = null;

    private Dictionary<byte, PagePanel> panelDy;

    private byte currentType;

    public byte CurrentType
    {
        get
        {
            return this.currentType;
        }
    }

    private void Awake()
    {
        this.panelDy = new Dictionary<byte, PagePanel>();
    }

    protected virtual void CreatePanel(byte type)
    {
        if (this.prefabKey == null || this.prefabUrl == null)
            return;

        string url = string.Empty;

        // prefabKey and prefabUrl are parallel lists; the first matching key wins, and no match
        // leaves url empty so nothing is created.
        for (int i = 0; i < this.prefabKey.Count; i++)
        {
            if (this.prefabKey[i] == type)
            {
                url = this.prefabUrl[i];
                break;
            }
        }

        if (!url.Equals(string.Empty))
        {
            GameObject go = ResourceManager.Instance.InstantiateSync<GameObject>(url, null,false);
            PagePanel panel = go.GetComponent<PagePanel>();
            panel.transform.SetParent(this.transform, false);
            this.panelDy.Add(type, panel);
            panel.Init();
        }
    }

    public void ShowPanel(byte index)
    {
        if (!this.panelDy.ContainsKey(index))
        {
            this.CreatePanel(index);
        }
        
        foreach(byte key in this.panelDy.Keys)
        {
            if(index == key)
            {
                this.panelDy[key].gameObject.SetActive(true);
                this.panelDy[key].Show();
            }
            else
            {
                this.panelDy[key].gameObject.SetActive(false);
            }
        }

        // Recorded even when no panel could be created for this type.
        this.currentType = index;
    }
}

/*
 * Shows one hero equipment slot as a background, an icon and a row of stars, and redraws it
 * whenever EquipData is assigned. SetData or Create supply the data. An empty slot shows a
 * background for its slot type and can light a red point when the player owns equipment of that
 * type. A filled slot shows a quality background and rating stars. Taps reach subscribers through
 * TouchHander and the Listener delegate.
 */
using Core;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HeroEquipItem : MonoBehaviour
{
    [SerializeField]
    protected Image background = null;
    [SerializeField]
    private Image equipIcon = null;
    [SerializeField]
    protected List<Image> stars;
    private HeroEquip _equipData = null;
    private Action<HeroEquipItem> m_listener = null;

    /// <summary>
    /// Assigning adds the handler to those already held instead of replacing them; removing it
    /// first keeps a handler that is assigned again from being invoked twice.
    /// </summary>
    public Action<HeroEquipItem> Listener 
    {
        get { return this.m_listener; }
        set 
        {
            if (this.m_listener != null) {
                this.m_listener -= value;
            }
            this.m_listener += value;
        }
    }
    public bool CheckRedPoint { get; set; }

    public byte Type
    {
        set;
        get;
    }

    public HeroEquip EquipData
    {
        set
        {
            _equipData = value;
            this.UpdateDisplay();
        }
        get
        {
            return _equipData;
        }
    }

    public void SetData(byte type, Hero hero)
    {
        // Type must be set before EquipData, because the EquipData setter redraws at once and the
        // empty-slot branch reads Type.
        this.Type = type;
        this.EquipData = hero.GetHeroEquip(type);
    }

    public void UpdateDisplay()
    {
        if (_equipData == null)
        {
            if (Type == 0)
            {
                background.sprite = ResourceManager.Instance.GetAsset<Sprite>("pb_equipBg");
            }
            else
            {
                // Slot type 3, for example, loads "pb_equip_03".
                background.sprite = ResourceManager.Instance.GetAsset<Sprite>(string.Format("pb_equip_0{0}", Type));
            }

            equipIcon.sprite = ResourceManager.Instance.GetAsset<Sprite>("empty");
            for (int i = 0; i < stars.Count; i++)
            {
                stars[i].gameObject.SetActive(false);
            }
            if (CheckRedPoint && Type > 0)
            {
                RedPointEx.Get(this.gameObject, new Vector3(1,1,0), new Vector3(1,1,0)).EnablePoint = Player.Instance.EquipMgr.HadEquip(Type);

            }
        }
        else
        {
            int quality = this._equipData.GetQuality();
            // The background index is quality plus one, so quality 2 loads "pb_propbg_03".
            background.sprite = ResourceManager.Instance.GetAsset<Sprite>(string.Format("pb_propbg_0{0}", ((int)quality + 1)));
            equipIcon.sprite = ResourceManager.Instance.GetAsset<Sprite>(_equipData.t_icon);
            for (byte i = 0; i < stars.Count; i++)
            {
                // Only the first t_rating stars stay active: rating 3 with five star images shows
                // indices 0 to 2.
                stars[i].gameObject.SetActive(i < _equipData.t_rating);
            }
            RedPointEx.Get(this.gameObject).EnablePoint = false;
        }
    }

    public void TouchHander()
    {
        this.m_listener?.Invoke(this);
    }
    static public HeroEquipItem Create(HeroEquip heroEquip)
    {
        var go = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Common/Hero/HeroEquipItem.prefab");
        var ins = go.GetComponent<HeroEquipItem>();
        ins.EquipData = heroEquip;
        return ins;
    }
}

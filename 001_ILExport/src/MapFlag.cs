/*
 * A map flag whose image follows a country id. Setting CountrySid to a new value looks up that
 * country's config entity and loads its icon sprite. Create instantiates a copy of the
 * MapFlagPrefab asset.
 */
using System;
using Core;
using UnityEngine;

internal class MapFlag : ControlEnable
{
    [SerializeField]
    private SpriteRenderer pole_Bg = null;

    [SerializeField]
    private SpriteRenderer flag_Img = null;

    private UInt16 countrySid;
    public UInt16 CountrySid
    {
        get { return this.countrySid; }
        set
        {
            // Assigning the current value does nothing, so the icon is not reloaded, and since the
            // field starts at 0, setting 0 first triggers no lookup.
            if (this.countrySid != value)
            {
                this.countrySid = value;
                UpdateCountry();
            }
        }
    }

    private void UpdateCountry()
    {
        var entity = BaseConfig<Country,CountryFactory>.CreateEntity(this.countrySid);
        flag_Img.sprite = ResourceManager.Instance.GetAsset<Sprite>(entity.Icon);
    }

    void Awake()
    {
        
    }

    public static MapFlag Create()
    {
        var obj = ResourceManager.Instance.GetAsset<GameObject>( "MapFlagPrefab");
        var mapFlag = GameObject.Instantiate(obj).GetComponent<MapFlag >();
        return mapFlag;
    }
}

/*
 * Lets the player pick a country from the country config and submit it as their area code.
 * UpdateCountryList builds one item per config, marks the item that matches the player's current
 * code, and points every item at OnSelectedItem. OnSelectedItem keeps a single item selected
 * through _uiCurrentItem. Saving greys and disables the button and sends the change request. The
 * reply then either closes the prompt or restores the button and shows a failure tip.
 */
using UnityEngine;

public class ModifyCountryPrompt :UIPrompt
{
    [SerializeField]
    protected ModifyCountryItem CountryItem_t;
    [SerializeField]
    protected Transform _uiCountriesContainer;
    [SerializeField]
    protected Core.UIButton _uiSaveButton;
    /// <summary>
    /// Starts as the item whose Sid matches the area code. It is null when no item matches, and
    /// saving does nothing until the player picks one.
    /// </summary>
    protected ModifyCountryItem _uiCurrentItem;
    protected void Start()
    {
        UpdateCountryList();
    }
    public void UpdateCountryList()
    {
        // Old items are destroyed first, so calling this again rebuilds the list instead of adding
        // duplicates.
        foreach (Transform child in _uiCountriesContainer)
        {
            Destroy(child.gameObject);
        }
        var dict = Core.BaseConfig<Country, CountryFactory>.GetConfigs();
        var curAreaCode=Player.Instance.AreaCode;
        // An unset code of 0 is treated as country 1, so the item with Sid 1 starts selected;
        // PlayerInfoView uses the same fallback for its flag.
        if (curAreaCode == 0)
        {
            curAreaCode = 1;
        }
        foreach (Country config in dict.Values)
        {
            ModifyCountryItem item = Instantiate(CountryItem_t, _uiCountriesContainer,false);
            item.Data = config;
            if (curAreaCode == config.Sid)
            {
                item.Selected = true;
                _uiCurrentItem = item;
            }
            else {
                item.Selected = false;
            }
            item.OnSelectedCall = OnSelectedItem;
        }
    }
    public void OnSelectedItem(ModifyCountryItem item)
    {
        if (_uiCurrentItem != null)
        {
            _uiCurrentItem.Selected = false;
        }
        _uiCurrentItem = item;
        _uiCurrentItem.Selected = true;
    }
    public void OnClickSaveButton()
    {
        if (_uiCurrentItem == null)
        {
            return;
        }
        _uiSaveButton.SetGray(true,false);
        _uiSaveButton.enabled = false;
        new RqtChangeAreaCode(_uiCurrentItem.Data.Sid).Exec();

    }

    public static void Show()
    {
        Show("UPrefabs/Window/PlayerInfo/ModifyCountryPrompt.prefab");
    }
    public override void HandlerNetWorkCmd(MyNetRequester requester, Core.INetResponse response)
    {
        if (requester is RqtChangeAreaCode)
        {
            // A null response is taken as success; any response object counts as failure.
            if (response == null)
            {
                Close();
            }
            else {
                TipsCoontrol.Show(Core.Language.Trans("##Public_ModifyFail"), 24);
                _uiSaveButton.SetGray(false, false);
                _uiSaveButton.enabled = true;
            }
        }
    }
}

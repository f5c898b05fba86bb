/*
 * Shows the player's head photo, and opens the player info window at the chosen page after
 * requesting statistics.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;
public class HeadMenu : BaseMenu
{
    public enum PageIndex
    {
        Statistics = 0,
        Property,
        Base
    }
    [HeaderAttribute("用户头像")]
    [SerializeField]
    protected PlayerHeadPhoto uiHeadPhoto;

    protected override void Awake()
    {
        // Set before base.Awake wires the button, so a click opens page 2, PageIndex.Base.
        this.defaultPage = 2;
        base.Awake();

    }

    void Start()
    {
        UpdateHead();
    }
    public override void ChooseMenu(int page, params object[] args)
    {
        new RqtPlayerStatistica().Exec();
        UIManager.Instance.ShowWindow(WINDOW_DEF.PlayerInfoWindow, page);
    }

    void UpdateHead()
    {
        this.uiHeadPhoto.SetData(Player.Instance.HeadPhoto, Player.Instance.UserID);
    }
}

/*
 * Drives the world map's UI overlay: it opens map windows from buttons, hides the top and bottom
 * menus while the map is dragged, and places a timed hint over a grid cell when a Hint_Npc command
 * arrives. Drag events from the MapEventControl fade the menus out. A one-second timer started at
 * drag end fades them back in unless a new drag cancels it. The instance is exposed through a
 * static reference set in Awake and cleared in OnDestroy.
 */
using DG.Tweening;
using System;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.UI;
using Core;

public class MapUIScript : CmdComponent
{
    [SerializeField] private GameObject topView = null;
    [SerializeField] private MapUiBottomView bottomView = null;
    [SerializeField] private Camera uiCamera = null;
    [SerializeField] private MapEventControl mapObject = null;
    [SerializeField] private UIText pSLabel = null;
    [SerializeField] private GameObject hintsLayer = null;
    [SerializeField] private MapRightPanel mapRightPanel = null;
    private Vector3 dragBeginPosition;
    private bool fadeState = true;
    private int timeEventId;

    private static MapUIScript sInstance;

    protected override void Awake()
    {
        sInstance = this;

		// Registers for Hint_Npc so HandlerCmd receives it.
		this.RegistCmd("Hint_Npc");
    }
    public static MapUIScript Instance
    {
        get { return sInstance; }
    }

    public void HandlerMarchInfoItem()
    {
        mapRightPanel.CloseMarchItem();
    }

    private int centerX;
    private int centerY;
	public void SetPosition(int x, int y) {
		this.centerX = x;
		this.centerY = y;
        pSLabel.text = string.Format("X{0}  Y{1}", x, y);
	}

	[SerializeField] protected Camera mapCamera = null;
    void Start()
    {
        mapObject.BeginDragEvent += MapBeginDragEvent;
        mapObject.EndDragEvent += MapEndDragEvent;
    }
    void Update()
    {
    }

    public void PositionOnClick()
    {
        CMDCenter.DispatchCmd("Click_MapBtn");
        UIManager.Instance.ShowWindow(WINDOW_DEF.MapCoordinateWindow);
    }

    private void MapBeginDragEvent()
    {
        // Cancels a pending reshow so the menus stay hidden while a new drag runs; the id is set
        // to -1 once that timer fires.
        if (timeEventId > 0)
            StopTime(timeEventId);
        dragBeginPosition = mapObject.transform.position;
        MenuViewFade(false);
    }
    private void MapEndDragEvent()
    {
        timeEventId = DelayTime(1, (float delay) =>
        {
            MenuViewFade(true);
            timeEventId = -1;
        });
    }
    public void MenuViewFade(bool state)
    {
        // Returns early when already in the requested state, so repeated calls during a drag don't
        // restart the tweens.
        if (fadeState == state) return;
        // Kills running position and fade tweens so a reversal mid-animation doesn't fight the
        // previous one.
        topView.transform.DOKill();
        bottomView.transform.DOKill();
        topView.GetComponent<CanvasGroup>().DOKill();
        bottomView.GetComponent<CanvasGroup>().DOKill();
        // Hiding slides the top bar up 160 and the bottom bar down 150 while fading both out over
        // one second; showing returns them to the origin at full alpha.
        if (!state)
        {
            (topView.transform as RectTransform).DOAnchorPos(new Vector2(0, 160), 1);
            (bottomView.transform as RectTransform).DOAnchorPos(new Vector2(0, -150), 1);
            topView.GetComponent<CanvasGroup>()?.DOFade(0, 1);
            bottomView.GetComponent<CanvasGroup>()?.DOFade(0, 1);
        }
        else
        {
            (topView.transform as RectTransform).DOAnchorPos(new Vector2(0, 0), 1);
            (bottomView.transform as RectTransform).DOAnchorPos(new Vector2(0, 0), 1);
            topView.GetComponent<CanvasGroup>()?.DOFade(1, 1);
            bottomView.GetComponent<CanvasGroup>()?.DOFade(1, 1);
        }
        fadeState = state;
    }
    public void MapOnClick()
    {
        CMDCenter.DispatchCmd("Click_MapBtn");
        UIManager.Instance.ShowWindow(WINDOW_DEF.MapSmallMapWindow, new Vector2Int(MapWorldScene.Instance.CenterGP.X, MapWorldScene.Instance.CenterGP.Y));
    }
    public void BaseGainOnClick()
    {
        CMDCenter.DispatchCmd("Click_MapBtn");
        UIManager.Instance.ShowWindow(WINDOW_DEF.BaseGainWindow);
    }

    public void OnClickQuickSign() {
		UIManager.Instance.ShowWindow(WINDOW_DEF.MapMiracleQuickSignWindow);
    }
    public void OnClickMiniMap()
    {
        CMDCenter.DispatchCmd("Click_MapBtn");
        UIManager.Instance.ShowWindow(WINDOW_DEF.MapSmallMapWindow, new Vector2Int(MapWorldScene.Instance.CenterGP.X, MapWorldScene.Instance.CenterGP.Y));
    }

    public void OnClickBag() {
        // Centres the map on the legion hall when the player belongs to a legion; otherwise shows
        // a translated tip.
        if (Player.Instance.LegionMgr.Self != null)
        {
            LegionSelf self = Player.Instance.LegionMgr.Self;
            MapManager.Instance.EnterMap(self.HallX, self.HallY,false);
        }
        else
        {
			TipsCoontrol.Show(Language.Trans("##10608"), 24);
        }
    }

    protected void HideHintsLayer(float time)
    {
        if (hintsLayer != null) {
			hintsLayer.SetActive (false);
			(hintsLayer.transform as RectTransform).anchoredPosition = new Vector2(0, 0);
		}
    }
	protected override void OnDestroy ()
	{
		base.OnDestroy ();

		MapUIScript.sInstance = null;
	}
    public override void HandlerCmd(string cmd, params object[] args)
    {
        if (cmd == "Hint_Npc")
        {
            // Any failure, such as missing or non-int arguments, is logged and swallowed.
            try
            {
                int x = (int)args[0];
                int y = (int)args[1];

                // Grid coordinates become world x/z: each is multiplied by 5 and has 2.5 added,
                // then is offset by the map root's position (+1 on x, +2 on z). Example: x = 3
                // gives 17.5, plus the root x, plus 1.
                float screenX = (float)x * 5 * 1 + 2.5f;
                screenX += MapWorldScene.Instance.transform.position.x + 1;
                float screenY = (float)y * 5 * 1 + 2.5f;
                screenY += MapWorldScene.Instance.transform.position.z  + 2;

                // Projected through the map camera to screen space, then into the hint layer's
                // local space using the UI camera.
                Vector3 pos = mapCamera.WorldToScreenPoint(new Vector3(screenX, 0, screenY));

                Vector2 canvasPos;
                RectTransformUtility.ScreenPointToLocalPointInRectangle(hintsLayer.transform as RectTransform, pos, uiCamera, out canvasPos);

				(hintsLayer.transform as RectTransform).anchoredPosition = canvasPos;

				hintsLayer.SetActive(true);
                // The hint stays visible for 2.7 seconds, then is deactivated and its position
                // reset.
                DelayTime(2.7f, (float time) =>
                {
                    HideHintsLayer(time);
                });

            }catch(Exception ex)
            {
				Debug.Log(ex.Message.ToString());
			}
        }
    }
}

/*
 * Opens the context menu for a tapped cell on the city map, choosing a menu panel by the tapped
 * footprint. ShowMenu plays a click sound, closes any open menu and converts grid coordinates to a
 * world position for the panel. Panels are created once per size by GetMenuPanel and reused.
 * currentMenu holds the one panel on screen, which CloseMenu and UpdateMenuPanelPosition act on.
 */
using System.Collections.Generic;
using UnityEngine;
using Core;

//主城地图菜单操作
public class MapMenuControl : SingletonBehaviour<MapMenuControl>
{
	/// <summary>
	/// One cached panel per menu size, created lazily by GetMenuPanel.
	/// </summary>
	Dictionary<MapCellMenuPanel.MapMenuVolume, MapCellMenuPanel> menuDy;
	MapCellMenuPanel currentMenu;//当前显示的菜单

	protected override void Awake()
	{
		base.Awake();

		sInstance = this;
		menuDy = new Dictionary<MapCellMenuPanel.MapMenuVolume, MapCellMenuPanel>();
	}

	public void HandlerCmd(string cmd, params object[] args)
	{
		switch (cmd)
		{
		//任务行军消息
		case "Map_Push_March":
			break;
		default:
			break;
		}
	}

	//菜单入口
	public bool ShowMenu(int x,int y,MapEnumManager.MapCellStateEnum state, MapDataBase data)
	{
		if (Player.Instance.SetMgr.IsOpenMusicEff())
		{
			AudioManager.Instance.PlaySound("Audio/Common/SimpleButton.wav", 1f);
		}
		// mapDatas is indexed row first, so y selects the row and x the column.
		Debug.LogFormat("ShowMenu click is mapconfig x:{0},y{1},sid:{2}",x,y,MapConfig.Instance.mapDatas[y][x]);

		// While a menu is open, tapping plain ground, legion ground or an obstacle only dismisses
		// it.
		if (currentMenu != null && (state == MapEnumManager.MapCellStateEnum.Normal || state == MapEnumManager.MapCellStateEnum.LegionNormal || state == MapEnumManager.MapCellStateEnum.Obstacle))
		{
			CloseMenu();
			return false;
		}

		CloseMenu();
		//点击区域
		if (state == MapEnumManager.MapCellStateEnum.BMiracle)
		{
			//点击奇迹3*3
			MapDataSpecial specialData = data as MapDataSpecial;
			MapCellMenuPanel menu = GetMenuPanel(MapCellMenuPanel.MapMenuVolume.Three);

			//点击区域状态
			float x_pos = x * 5 * MapConfig.GridWidth + MapConfig.GridWidth * 0.5f * 5;
			float y_pos = y * 5 * MapConfig.GridWidth + MapConfig.GridWidth * 0.5f * 5;

			//奇迹状态
			MapEnumManager.MapCellStateEnum mapState = state;
			// The passed state is replaced by the miracle's own state, which the menu uses to pick
			// its options.
			mapState = MapMiracleManager.Instance.GetBMiracleState(specialData);
			menu.ShowMenu(x, y, new Vector2(x_pos, y_pos), mapState, data, offsetY: -60f);//因为点击侦没找准 所以宽度高度做了调节
			currentMenu = menu;
		}
		else if (state == MapEnumManager.MapCellStateEnum.SMiracle)
		{
			//点击奇迹2*2
			MapCellMenuPanel menu = GetMenuPanel(MapCellMenuPanel.MapMenuVolume.Two);
			// An offset of 5 grid widths, a whole cell, puts the panel at the centre of a 2x2
			// block. Example: x 3 with GridWidth 1 gives 15 + 5 = 20.
			float x_pos = x * 5 * MapConfig.GridWidth + MapConfig.GridWidth * 0.5f * 10;
			float y_pos = y * 5 * MapConfig.GridWidth + MapConfig.GridWidth * 0.5f * 10;
			MapEnumManager.MapCellStateEnum mapState = state;
			MapDataSpecial specialData = data as MapDataSpecial;
			mapState = MapMiracleManager.Instance.GetSMiracleState(specialData);
			menu.ShowMenu(x, y, new Vector2(x_pos, y_pos),mapState, data, offsetY: -60f);//因为点击侦没找准 所以宽度高度做了调节
			currentMenu = menu;
		}
		else if (state == MapEnumManager.MapCellStateEnum.Hole)
		{
			MapCellMenuPanel menu = GetMenuPanel(MapCellMenuPanel.MapMenuVolume.Two);
			float x_pos = x * 5 * MapConfig.GridWidth + MapConfig.GridWidth * 0.5f * 10;
			float y_pos = y * 5 * MapConfig.GridWidth + MapConfig.GridWidth * 0.5f * 10;
			menu.ShowMenu(x, y, new Vector2(x_pos, y_pos), state, data, offsetY: -120f);//因为点击侦没找准 所以宽度高度做了调节
			currentMenu = menu;
		}
		else if (state == MapEnumManager.MapCellStateEnum.Npc)
		{
			// NPCs open a detail window instead of a menu, so currentMenu stays null.
			UIManager.Instance.ShowWindow(WINDOW_DEF.MapNpcDetailedWindow, data);
			return false;
		}
		else
		{
			//点击单个地块
			MapCellMenuPanel menu = GetMenuPanel(MapCellMenuPanel.MapMenuVolume.One);
			float x_pos = x * 5 * MapConfig.GridWidth + MapConfig.GridWidth * 0.5f * 5;
			float y_pos = y * 5 * MapConfig.GridWidth + MapConfig.GridWidth * 0.5f * 5;
			menu.ShowMenu(x, y, new Vector2(x_pos, y_pos), state, data, offsetY: -60f);//因为点击侦没找准 所以宽度高度做了调节
			currentMenu = menu;
		}
		return true;
	}

	/// <summary>
	/// 显示菜单的入口2
	/// </summary>
	public bool ShowMenu(int x,int y,Vector2 worldPos,MapEnumManager.MapCellStateEnum state,RouteDataBase routeData)
	{
		if (Player.Instance.SetMgr.IsOpenMusicEff())
		{
			AudioManager.Instance.PlaySound("Audio/Common/SimpleButton.wav", 1f);
		}
		CloseMenu();
		MapCellMenuPanel menu = GetMenuPanel(MapCellMenuPanel.MapMenuVolume.One);
		menu.ShowMenu(x,y,worldPos,state,routeData, offsetY:0, offsetX:0);
		currentMenu = menu;
		return false;
	}

	//获取菜单缓存
	public MapCellMenuPanel GetMenuPanel(MapCellMenuPanel.MapMenuVolume volumeType)
	{
		if (!menuDy.ContainsKey(volumeType))
		{
			MapCellMenuPanel menu = MapCellMenuPanel.Create(volumeType);
			// Parented under this controller, keeping the panel's local layout.
			menu.transform.SetParent(this.transform, false);
			menuDy.Add(volumeType, menu);
		}
		return menuDy[volumeType];
	}

	//刷新菜单面板的位置
	public void UpdateMenuPanelPosition(Vector2 worldPos)
	{
		currentMenu?.UpdateWorldPosition(worldPos);
	}

	//关闭菜单
	public void CloseMenu()
	{
		// Also ends the map's pending click action, so dismissing a menu clears the selection
		// state as well.
		currentMenu?.Close();
		MapEventControl.Instance.CloseClickAction();
		currentMenu = null;
	}

	#region Unity中常用方法
	void Start()
	{

	}

	void Update()
	{
	}

	#endregion
}

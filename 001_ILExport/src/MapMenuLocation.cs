/*
 * Builds one cell-state menu from delimited strings: images, texts and type bytes are split on
 * commas and positions on '|'. One MapMenuButton is made for each index below count. Every split
 * list needs at least count entries, and each type entry has to parse as a byte.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using LitJson;

using Core;
public class MapMenuLocation {

public MapMenuLocation(MapEnumManager.MapCellStateEnum state,bool isShowName,string image, string text, string ps,int count, string type) {
	// The first assignment is replaced straight away by the constructor argument.
	this.isShowName = false;
	this.isShowName = isShowName;
	this.count = count;
	btnList = new List<MapMenuButton>(count);
	string[] images = image.Split(',');
	string[] texts = text.Split(',');
	string[] positions = ps.Split('|');
	string[] types = type.Split(',');
	// Entries beyond count are ignored, and fewer than count entries makes indexing throw.
	for (int i = 0; i < count; i++) {
		MapMenuButton menuButton=new MapMenuButton(images[i], texts[i], positions[i],byte.Parse(types[i]));
		btnList.Add(menuButton);
	}
	this.state = state;
}

//是否显示名字
private bool isShowName;

/// <summary>
/// 按钮列表
/// </summary>
private List<MapMenuButton> btnList;

/// <summary>
/// 按钮个数
/// </summary>
private int count;

//状态
private MapEnumManager.MapCellStateEnum state;

//是否显示名字
public bool IsShowName {
	get {
		return isShowName;
	}
}

public int Count {
	get {
		return count;
	}
}

public List<MapMenuButton> BtnList {
	get {
		return btnList;
	}
}

public MapEnumManager.MapCellStateEnum State {
	get {
		return state;
	}
}
}

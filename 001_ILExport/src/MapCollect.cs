/*
 * MapCollectInfo is one map bookmark: an x,y point with a type byte and a name, keyed by the
 * string "x,y". MapCollectManager is a lazily created singleton that keeps these bookmarks in a
 * dictionary under that key. ReadByte loads the list from a message and marks it as requested, so
 * RquestData sends NetMapGetCollect only until a list has arrived. ChangeCollect only sends an
 * update or add request, while UpdateCollect and RemoveCollect change the dictionary and dispatch
 * "Map_CollectEvent".
 */
using System;
using System.Collections.Generic;
using System.Linq;

using LitJson;

using Core;
public class MapCollectInfo {
	private byte type;
	private UInt16 x;
	private UInt16 y;
	private string name;
	public MapCollectInfo(ushort x, ushort y,byte type,string name) {
		this.x = x;
		this.y = y;
		this.type = type;
		this.name = name;
	}

	public MapCollectInfo(ByteArray data) {
		ReadByte(data);
	}

	/// <summary>
	/// Wire order: ushort x, ushort y, one type byte, then a UTF-8 name.
	/// </summary>
	public void ReadByte(ByteArray data) {
		x = data.ReadUInt16();
		y = data.ReadUInt16();
		type = data.ReadUInt8();
		name = data.ReadUTF8();
	}


	/// <summary>
	/// For example, x 12 and y 34 give "12,34", so each point holds at most one bookmark.
	/// </summary>
	public string Key {
		get {
			return x + "," + y;
		}
	}

	public byte Type {
		get {
			return type;
		}
	}

	public ushort X {
		get {
			return x;
		}
	}

	public ushort Y {
		get {
			return y;
		}
	}

	public string Name {
		get {
		return name;
		}
	}
}


public class MapCollectManager {

public MapCollectManager() { 
	collectDy = new Dictionary<string, MapCollectInfo>();
}

/// <summary>
/// The list is not cleared before loading, so a key that is already stored makes Add throw; the
/// one-byte count allows at most 255 entries per message.
/// </summary>
public void ReadByte(ByteArray data) {
	byte length = data.ReadUInt8();
	for (int i = 0; i < length; i++) {
		MapCollectInfo info = new MapCollectInfo(data);
		collectDy.Add(info.Key, info);
	}
	isRequest = true;
}

private Dictionary<string, MapCollectInfo>  collectDy;

private bool isRequest;

static MapCollectManager instance;

public static MapCollectManager Instance { 
	get {
		if (instance == null)
			instance = new MapCollectManager(); 
		return instance;
	} 
}

/// <summary>
/// A bookmark at an existing point replaces the stored one.
/// </summary>
public void UpdateCollect(MapCollectInfo info) {
	if(!collectDy.ContainsKey(info.Key))
		collectDy.Add(info.Key, info);
	else
	   collectDy[info.Key] =info;
	CMDCenter.DispatchCmd("Map_CollectEvent");
}

public void RemoveCollect(MapCollectInfo info) {
	if (collectDy.ContainsKey(info.Key)) {
		collectDy.Remove(info.Key);
		CMDCenter.DispatchCmd("Map_CollectEvent");
	}
}

//显示收藏窗口
public void ShowCollectionWindow(MapCollectInfo info) {
	// Shows the stored bookmark for that point when one exists, otherwise the info that was passed
	// in.
	if (collectDy.ContainsKey(info.Key))
		info = collectDy[info.Key];
	UIManager.Instance.ShowWindow(WINDOW_DEF.MapCollectionWindow, info);
}

/// <summary>
/// The local dictionary is not changed here; an existing key picks the update request and a new key
/// picks the add request.
/// </summary>
public void ChangeCollect(ushort x, ushort y, byte type,string name) {

	MapCollectInfo info = new MapCollectInfo(x, y, type, name);
	if (collectDy.ContainsKey(info.Key)) {
		new NetMapUpdateCollect(info).Exec();
	} else {
		new NetMapAddCollect(info).Exec();
	}
}

//收藏列表
public List<MapCollectInfo> GetList() {
	return collectDy.Values.ToList();
}

public void RquestData() {
	if(!isRequest)
	new NetMapGetCollect().Exec();
}

public Dictionary<string, MapCollectInfo> CollectDy {
	get {
		return collectDy;
	}
}
}

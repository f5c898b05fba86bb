/*
 * Keeps a lasting set of seen uuid strings as one comma-joined value in LocalUserData under
 * SaveKey. The lazily created Instance loads the set once. IsGreenHand is true for any uuid not
 * yet recorded, and AddUUid records a new uuid and saves the whole list at once.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using Core;

public class UUidRecord
{
    public const string SaveKey = "UUidRecord";
	public UUidRecord()
	{
		uuidList = new List<string> ();
		//读取
		string str = LocalUserData.Instance.GetString (SaveKey);
		// An empty stored string is skipped because splitting it would add one blank entry.
		if (str != "") {
			string[] strArray = str.Split (',');
			for(int i = 0;i<strArray.Length;i++)
			{
				uuidList.Add (strArray[i]);
			}
		}
	}
	public bool IsGreenHand(string uuid)
	{
		//是新手
		for( int i = 0;i<uuidList.Count;i++)
		{
			if (uuidList [i] == uuid) {
				//不是新来的
				return false;
			}
		}
		return true;
	}
	public void AddUUid(string uuid)
	{
		// A uuid already in the list is neither added again nor saved again.
		if (uuidList.IndexOf (uuid) == -1) {
			uuidList.Add (uuid);
			Save ();
		}
	}
	List<string> uuidList;
	protected static UUidRecord sInstance;
	public static UUidRecord Instance
	{
		get {
			if (sInstance == null) sInstance = new UUidRecord ();
			return sInstance;
		}
	}
	void Save()
	{
		string str = string.Empty;
		for(int i = 0;i < uuidList.Count;i++)
		{
			str += uuidList [i];
			// Commas go only between entries, so ["a","b"] saves as "a,b".
			if (i < uuidList.Count - 1) {
				str+=",";
			}
		}
		LocalUserData.Instance.SaveData (SaveKey, str, true);
	}
}

/*
 * On a click that passes OpenVerify, closes any hint, runs the base open logic, sends
 * RqtSubGoldGoods, and opens window 406.
 */
using UnityEngine;


public class SubGoldBuildingLocation : FunctionBuildingLocation
{
	public override void OpenWindow ()
	{
		base.OpenWindow ();
		new RqtSubGoldGoods ().Exec ();
		UIManager.Instance.ShowWindow ((WINDOW_DEF)406);
	}

	public override void OnClick ()
	{
		GetComponent<HintEmlent> ()?.CloseHint ();
		if (OpenVerify ()) {
			OpenWindow ();
		}
	}
}

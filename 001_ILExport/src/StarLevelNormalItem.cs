using Core;
using UnityEngine;

public class StarLevelNormalItem : StarLevelItem
{
	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
	}

	/// <summary>
	/// A normal star is shown only while it is lit.
	/// </summary>
	protected override void StateChange()
	{
		gameObject.SetActive(isShow);
	}
}

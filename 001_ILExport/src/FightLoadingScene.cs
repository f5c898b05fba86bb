/*
 * UIScene subclass that adds no behaviour beyond the base Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class FightLoadingScene : UIScene {

	protected override void Awake()
	{
		base.Awake ();
	}

	void Start () 
	{
	}

}

/*
 * Window that closes through a back-button listener added in Awake and, in Start, fills its two
 * text fields with translated strings.
 */
using UnityEngine;
using Core;
using UnityEngine.UI;
using UnityEngine.Events;

public class ResourceDetailsWindow : UIWindow
{
	[SerializeField] protected Text cue = null;
	[SerializeField] protected Text cueII = null;
	

	protected override void Awake()
	{
		base.Awake();
		backButton.onClick.AddListener(delegate () { Close(); });
	}

	protected override void Start()
	{
		base.Start();
		Init();
	}

	private void Init()
	{
		cue.text = Language.Trans("##193601");
		cueII.text = Language.Trans("##193602");
	}

	

}

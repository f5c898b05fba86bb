/*
 * Loading-scene component that shows the cloud or the hero-info panel, depending on the manager's
 * load type. It starts the manager's resource load and, half a second after completion, switches
 * to the stored target scene.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;

public class CloudLoadingUI : TimerComponent {

	[SerializeField] private Transform cloudTr = null;
	[SerializeField] private HeroInfoMask heroInfoTr = null;
	void Awake()
	{
	}
	void Start()
	{
		if (CloudLoadResourcesManager.Instance.LoadType == 0)
		{
			heroInfoTr.gameObject.SetActive(false);
			cloudTr.gameObject.SetActive(true);
		}
		else
		{
			heroInfoTr.gameObject.SetActive(true);
			cloudTr.gameObject.SetActive(false);
		}

		// Subscribed before LoadResources because completion can fire synchronously when the
		// target scene has no file list.
		CloudLoadResourcesManager.Instance.LoadProgressEvent += ProgressEvent;
		CloudLoadResourcesManager.Instance.LoadCompleteEvent += LoadCompleteEvent;
		CloudLoadResourcesManager.Instance.LoadResources();
	}

	private void ProgressEvent(float value)
	{

	}

	private void LoadCompleteEvent()
	{
		DelayTime(0.5f, delegate (float interval)
		{
			UIManager.Instance.GotoScene(CloudLoadResourcesManager.Instance.GoSceneId);
		});
	}

	void Update ()
	{
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		// The singleton outlives this scene, so the handlers are removed to stop it calling a
		// destroyed component.
		CloudLoadResourcesManager.Instance.LoadProgressEvent -= ProgressEvent;
		CloudLoadResourcesManager.Instance.LoadCompleteEvent -= LoadCompleteEvent;
	}
}

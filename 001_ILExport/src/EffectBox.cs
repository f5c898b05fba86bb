/*
 * Puts a flowing-light material and an animator controller on an Image, and removes them again.
 * Both assets are loaded on the first Add and cached in static fields shared by every image.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 给UI物体加流光效果
/// </summary>
public class EffectBox
{
	#region 成员方法
	static Material flowLight = null;
	static RuntimeAnimatorController animatorController = null;
	//增加特效
	public static void AddJumpBoxEffect(Image effImage)
	{
		Animator animator = effImage.gameObject.GetComponent<Animator>();
		if (animator == null)
		{
			animator = effImage.gameObject.AddComponent<Animator>();
		}
		// Only the material is tested because GetFlowLight loads both assets together.
		if (flowLight == null)
		{
			GetFlowLight();
		}
		animator.runtimeAnimatorController = animatorController;
		effImage.material = flowLight;
	}

	private static void GetFlowLight()
	{
		flowLight = ResourceManager.Instance.InstantiateSync<Material>("Atlas/Anima/Materials/anima_mt_flowlight.mat");
		animatorController = ResourceManager.Instance.GetAsset<RuntimeAnimatorController>("award_box_effect");
	}
	//移除特效
	public static void RemoveJumpBoxEffect(Image effImage)
	{
		Animator animator = effImage.GetComponent<Animator>();
		if (animator != null)
		{
			// The animator is destroyed only if it runs the cached controller, so an animator that
			// other code set up is kept.
			if (animator.runtimeAnimatorController == animatorController)
			{
				GameObject.Destroy(animator);
			}

		}
		// A material that is not the cached one is left in place.
		if (effImage.material == flowLight)
		{
			effImage.material = Graphic.defaultGraphicMaterial;
		}

	}
	#endregion
}

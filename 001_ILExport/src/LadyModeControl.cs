/*
 * Switches a character's outfit from a LadyMode. It sets an Animator integer, swaps the clothes
 * mesh, rebinds bones by name against the skeleton under bipRoot, and applies either a loaded
 * material or the materials captured at Start. Setting Mode before Start only stores it, and Start
 * draws it. After Start, a mode with a different Sid unloads the old clothes material and redraws.
 * PlayeAction fires one of three triggers, and OnDestroy unloads the current mode's files.
 */
using UnityEngine;
using Core;

public class LadyModeControl : MonoBehaviour
{
	public const byte ACTION_SHY = 1;
	public const byte ACTION_PERTY = 2;
	public const byte ACTION_SEXY = 3;

	[SerializeField]
	protected Animator anima = null;
	[SerializeField]
	protected Mesh[] clothesMeshs = null;
	[SerializeField]
	protected Transform bipRoot = null;
	[SerializeField]
	protected SkinnedMeshRenderer body = null;
	[SerializeField]
	protected SkinnedMeshRenderer hair = null;
	[SerializeField]
	protected SkinnedMeshRenderer clothes = null;
	protected Transform[] allBones = null;

	private System.Collections.Generic.List<Material> defaultMat = null;

	private LadyMode mode = null;
	private bool isInit = false;

	public LadyMode Mode
	{
		set {
			// A null value is ignored, so the current mode stays in place.
			if (value != null)
				{
				LadyMode _old = mode;
				this.mode = value;
				if (!isInit)
					return;
				// The previous mode may be null when no mode was set before Start.
				if (_old != null && this.mode.Sid == _old.Sid)
					return;

				if (_old != null && !string.IsNullOrEmpty(_old.t_clothesMaterialPath))
					{ ResourceManager.Instance.UnloadFile(_old.t_clothesMaterialPath); }
				UpdateDisplay();
				}
		}
		get { return this.mode;}
	}

	void Start()
	{
		allBones  = this.bipRoot.GetComponentsInChildren<Transform>();
		// The original materials are copied once here so that a mode without a material path can
		// restore them.
		this.defaultMat = new System.Collections.Generic.List<Material>(clothes.materials);
		UpdateDisplay();
		isInit = true;
	}

	public void UpdateDisplay()
	{
		if (mode == null) return;
		anima.SetInteger ("Clothes", (int)mode.ClothesIndex);
		// ClothesIndex drives both the Animator value and the clothesMeshs lookup, so it must be a
		// valid index into that array.
		clothes.sharedMesh = clothesMeshs[mode.ClothesIndex];
		clothes.bones = GetBones (mode.GetClothesBones ());

		string path = mode.t_clothesMaterialPath;
		if (!string.IsNullOrEmpty(path))
		{
			// Each redraw with a path instantiates a new material, and the file is unloaded later
			// through the Mode setter or OnDestroy.
			Material mat = ResourceManager.Instance.InstantiateSync<Material>(path);
			clothes.materials = new Material[]{mat};
		}
		else
		{
			clothes.materials = this.defaultMat.ToArray();
		}

	}

	public void PlayeAction(int index)
	{
		switch (index)
		{
			case ACTION_SHY: anima.SetTrigger("Action1"); break;
			case ACTION_PERTY:  anima.SetTrigger("Action2"); break;
			case ACTION_SEXY:  anima.SetTrigger("Action3"); break;
		}
	}

	Transform[] GetBones(string[] bonesNames)
	{
		System.Collections.Generic.List<Transform> rootBones = new System.Collections.Generic.List<Transform>(bonesNames.Length);
		string boneStr = "";
		// Each name binds to the first transform of that name under bipRoot. Names with no match
		// are skipped, so the result can be shorter than the list of names.
		for (int j = 0; j < bonesNames.Length; j++)
		{
			for (int i = 0; i < allBones.Length; i++) 
			{
				boneStr = bonesNames[j];
				if (boneStr == allBones[i].name) 
				{
					rootBones.Add(allBones[i]);
					break;
				}
			}
		}
		return rootBones.ToArray();
	}

	Transform[] GetBones(SkinnedMeshRenderer smr)
	{
		System.Collections.Generic.List<Transform> rootBones = new System.Collections.Generic.List<Transform>();
		Transform[] bones = smr.bones;
		string boneStr = "";
		for (int j = 0; j < bones.Length; j++)
		{
			for (int i = 0; i < allBones.Length; i++) 
			{
				boneStr = bones[j].name;
				if (boneStr == allBones[i].name) 
				{
					rootBones.Add(allBones[i]);
					break;
				}
			}
		}
		return rootBones.ToArray();
	}

	void OnDestroy()
	{
		if(mode != null)
			{
			if(!string.IsNullOrEmpty(mode.t_clothesMaterialPath))
				{ ResourceManager.Instance.UnloadFile(mode.t_clothesMaterialPath); }
			// t_perfabPath is unloaded even when empty, unlike the material path above.
			ResourceManager.Instance.UnloadFile(mode.t_perfabPath);
			}
	}
}

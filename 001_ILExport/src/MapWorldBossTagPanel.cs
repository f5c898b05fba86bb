/*
 * Draws a world boss's name and health bar on the map with sprite renderers. Awake loads the bar
 * sprites from the terrain atlas and sets their size. UpdateState then shrinks the fill
 * horizontally by scale.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;

// 世界boss 血条
class MapWorldBossTagPanel : ControlEnable
{
	[SerializeField]
	TextMesh name_Text = null;
	[SerializeField]
	SpriteRenderer progress_Content = null;
	[SerializeField]
	SpriteRenderer progress_Bg = null;
	[SerializeField]
	SpriteRenderer current_Bg = null;
	void Awake()
	{
		current_Bg.sprite = SpriteAtlasCache.Instance.GetSprite("MapTerrain_UI_5", "Map_Terrain");
		progress_Bg.sprite = SpriteAtlasCache.Instance.GetSprite("map_progress_bg_01", "Map_Terrain");
		progress_Content.sprite = SpriteAtlasCache.Instance.GetSprite("map_progress_03", "Map_Terrain");

		// Background and fill share this size so a fill scale of 1 exactly covers the background.
		Vector2 progressSize = new Vector2(2, 0.06f);
		progress_Bg.size = progressSize;
		progress_Content.size = progressSize;
	}

	public void UpdateState(string name, float progressValue)
	{
		name_Text.text = name;
		Vector3 localScale = progress_Content.transform.localScale;
		// Progress is an x scale: 0.5 draws the fill at half width, shrinking toward its pivot.
		localScale.x = progressValue;
		progress_Content.transform.localScale = localScale;
	}

	public static MapWorldBossTagPanel Create()
	{
		// Instantiated without a parent; the caller must place it.
		GameObject prefab = ResourceManager.Instance.GetAsset<GameObject>("MapWorldBossTagPanel");
		MapWorldBossTagPanel worldBossTag = GameObject.Instantiate(prefab).GetComponent<MapWorldBossTagPanel>();
		return worldBossTag;
	}
}

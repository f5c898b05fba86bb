/*
 * Adds a pulsing overlay to a map selection border. When the base border finishes updating, a
 * looping linear tween grows the overlay from zero to the border sprite's size. Clearing the
 * border or destroying the object kills the tween. Update copies the tweened size onto the
 * renderer only while the item is active.
 */
using Core;
using UnityEngine;
using DG.Tweening;


/// <summary>
/// 闪烁动态选框;
/// </summary>
public class MapBorderActionItem : MapBorderItem
{
	[SerializeField]
	private SpriteRenderer actionRender = null;

    private Tweener tweenner;
    private Vector2 tweenSize;

    protected override void Awake()
    {
        base.Awake();
    }

    private void Update()
    {
        if (IsActive)
        {
            actionRender.size = tweenSize;
        }
    }

    public override void ClearBorder()
    {
        base.ClearBorder();
        ActionStop();
    }

    protected override void UpdateBorderComplete()
    {
        base.UpdateBorderComplete();
        ActionStart();
    }

    private void ActionStart()
    {
        // Stopping first ensures a restart never leaves a second tween writing tweenSize.
        ActionStop();

        actionRender.sprite = SpriteAtlasCache.Instance.GetSprite("Map_Border_ActionBg", "Map_Terrain");

        var spriteSize = spriteRender.size;
        var range = radius * 0.5f;
        actionRender.size = Vector2.zero;

        // The duration is radius * 0.5, so radius 4 gives a 2-second grow, and SetLoops(-1)
        // repeats it without end.
        tweenner = DOTween.To(() => tweenSize, x => tweenSize = x, spriteSize, range).SetEase(Ease.Linear).OnComplete(() => {
            tweenSize = Vector2.zero;
        });
        tweenner.SetLoops(-1);
    }

    private void ActionStop()
    {
        if(tweenner!=null)
        {
            tweenner.Kill();
            tweenner = null;
        }
        tweenSize = Vector2.zero;
        actionRender.sprite = null;
    }

    private void OnDestroy()
    {
        if (tweenner != null)
        {
            tweenner.Kill();
            tweenner = null;
        }
    }

    public static MapBorderActionItem Create()
	{
		var assetPrefab = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Map/MapActionBorderControl.prefab",null);
        var item = assetPrefab.GetComponent<MapBorderActionItem>();
        return item;
    }
}

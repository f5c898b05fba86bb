/*
 * Base for map cells that carry data, adding visual feedback on click, on focus and under attack.
 * The click and focus flashes share one DOTween sequence field, so while either is running a new
 * one is not started. The field is cleared when the flash ends. LeaveUnused empties both sprites
 * and resets the cell id when the cell is recycled.
 */
using Core;
using UnityEngine;
using DG.Tweening;
using System.Linq;

/// <summary>
/// 带数据的地图格子逻辑实现:
/// </summary>
public abstract class MapDataCell : MapCellBase
{

	[SerializeField]
	protected SpriteRenderer spriteFloor = null;

	[SerializeField]
	protected SpriteRenderer spriteCity = null;

	private Sequence sequence;
    
    private MapRandomExplode randomExplode = null;

	protected override void Awake()
	{
		base.Awake();
		
	}

    /// <summary>
    /// 点击效果;
    /// </summary>
	public override bool ClickEffect()
	{
		if (mapData != null)
		{
			if (sequence == null)
			{
				// The current colour is captured so the second half of the flash tweens back to
				// it, and each half lasts 0.5 s.
				Color32 oldColor = (Color32)spriteCity.color;
				sequence = DOTween.Sequence();
				sequence.Append(spriteCity.DOColor(ColorCC.mapcelldarkColor, 0.5f));
                sequence.Append(spriteCity.DOColor(oldColor, 0.5f));
                    sequence.AppendCallback(()=> {
					    sequence = null;
				    });
			}
            // Returns true whenever the cell has data, even if a flash was already running and no
            // new one started.
            return true;
		}
        return false;
	}

    public void UnderAttackEffectSwitch(bool isShow)
    {
        if (isShow)
        {
            if (randomExplode == null)
            {
                // Created only once and parented without keeping world position, so later calls
                // just replay it.
                randomExplode = ResourceManager.Instance.InstantiateSync<GameObject>("OtherPrefabs/Map/Effect/MapRandomExplode.prefab", null).GetComponent<MapRandomExplode>();
                randomExplode.transform.SetParent(transform, false);
            }
            randomExplode.Play();
        }
        else
        {
            if (randomExplode != null)
            {
                GameObject.Destroy(randomExplode.gameObject);
                randomExplode = null;
            }
        }
    }

    public void FocusEffect()
    {
        if (sequence != null)
            return;
        Color32 oldColor = (Color32)spriteCity.color;
        sequence = DOTween.Sequence();
        sequence.Append(spriteCity.DOColor(ColorCC.mapcelldarkColor, 0.5f));
        sequence.Append(spriteCity.DOColor(oldColor, 0.5f));
        // Three restarts give three dark flashes of 1 s each.
        sequence.SetEase(Ease.Linear).SetLoops(3, LoopType.Restart);
        sequence.onComplete = () =>
        {
            sequence = null;
        };
    }

    public override void LeaveUnused()
	{
		base.LeaveUnused();
		spriteCity.sprite = null ;
		spriteFloor.sprite = null;
		cellId = 0;
	}
}

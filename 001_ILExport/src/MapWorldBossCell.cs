/*
 * Map cell for a world boss. With data, it plays the model's animation at speed 5, shows the name
 * and HP fraction on the tag panel, and places and scales the boss from per-model tables. Without
 * data, and on recycling, it stops the animation and removes the attack effect.
 */
using UnityEngine;
using DG.Tweening;


public class MapWorldBossCell : MapDataCell
{
    [SerializeField]
    private Vector2[] offestList = null;
    [SerializeField]
    private Vector2[] scaleList = null;

    [SerializeField]
    private FrameAnimation animator = null;


    [SerializeField]
    private MapWorldBossTagPanel worldBossTagPanel = null;

    [SerializeField]
    private Transform bossTr = null;

    protected override void Awake()
    {
        base.Awake();

        type = MapCellManager.MapCellType.WorldBoss;
    }

    public override MapEnumManager.MapCellStateEnum GetState()
    {
        return MapEnumManager.MapCellStateEnum.WorldBoss;
    }

    public override void LeaveUnused()
    {
        base.LeaveUnused();
        animator.Stop();

        spriteFloor.sprite = null;
        UnderAttackEffectSwitch(false);
    }

    protected override void UpdateId()
    {
        // Only ids strictly between 200 and 2000 set a floor sprite, and other ids leave the
        // current sprite untouched.
        if (cellId > 200 && cellId < 2000)
        {
            spriteFloor.sprite = SpriteAtlasCache.Instance.GetSprite("Map_Cell_" + cellId, "Map_Terrain");
        }
    }
    
    public override void UpdateData()
    {
        if (mapData == null)
        {
            animator.Stop();
            UnderAttackEffectSwitch(false);
        }
        else
        {
            MapDataNpc data = mapData as MapDataNpc;


            animator.Speed = 5;
            animator.Play(data.Model.Animator);

            // Multiplying by 1f forces float division, so 300 of 1200 HP gives 0.25 rather than
            // integer 0.
            var percent = data.CurrentHp*1f / data.MaxHp;
            worldBossTagPanel.UpdateState(data.Name, percent);


            // The table index is the model Sid minus 20001, so Sid 20003 uses entry 2, and an
            // out-of-range index leaves position or scale unchanged.
            var pos = data.Model.Sid - 20001;
            if (pos >= 0 && pos < offestList.Length)
            {
                var offest = this.offestList[pos];
                bossTr.transform.localPosition = new Vector3(offest.x, 0, offest.y);
            }
            if (pos >= 0 && pos < scaleList.Length)
            {
                var scale = this.scaleList[pos];
                bossTr.transform.localScale = new Vector3(scale.x, scale.y, 1);
            }
        }
    }
}

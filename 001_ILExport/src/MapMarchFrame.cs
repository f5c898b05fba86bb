/*
 * Shows a marching, transport or scouting unit on the map as a frame animation that depends on its
 * direction. UpdateFrame turns an angle in degrees into a sprite direction index and mirrors the
 * sprite for one side. It then tilts frameTroopPanel by the angle left over inside the sector and
 * plays the clip named by route type and index. Stop halts the animation and hides the object.
 */
using UnityEngine;
using Core;

public class MapMarchFrame : MonoBehaviour
{
    //index
    int index;
    //map数据
    MapRouteDataBase model = null;

    //动画器
    [SerializeField] FrameAnimation animator = null;
    [SerializeField] SpriteRenderer sprite = null;
    [SerializeField] SpriteRenderer heroHead = null;
    [SerializeField] Transform frameTroopPanel = null;
    [SerializeField] Transform heroPanel = null;

    /// <summary>
    /// 停止
    /// </summary>
    public void Stop()
    {
        model = null;
        animator.Stop();
        gameObject.SetActive(false);
    }
    public void UpdateFrame(MapRouteDataBase model, float angle)
    {
        this.gameObject.SetActive(true);

        float offectY = 0;
        int tempIndex = 0;
        //0-22-337
        if (angle > 348.75f || angle < 11.25)
        {
            // Sector 1 spans 348.75 to 11.25 degrees around 0, and its leftover tilt is the raw
            // angle.
            tempIndex = 1;
            offectY = angle;
        }
        else
        {
            float tempAngle = angle - 11.25f;
            // The other sectors are 22.5 degrees wide, starting at 11.25. For example, 90 gives
            // floor(78.75/22.5) = 3, so index 5 and a tilt of 90 - 4×22.5 = 0.
            tempIndex = Mathf.FloorToInt(tempAngle / 22.5f);
            Debug.LogFormat("tempIndex{0}", tempIndex);
            tempIndex = tempIndex + 2;
            offectY = angle - (tempIndex - 1) * 22.5f;
        }
        //方向和图片
        if (tempIndex > 1 && tempIndex < 9)
        {
            // Indices 2 to 8 reuse their art flipped.
            sprite.flipX = true;
        }
        else if (tempIndex > 9 && tempIndex <= 16)
        {
            sprite.flipX = false;
            // Indices 10 to 16 map onto 8 down to 2, unflipped. For example, 270 gives index 13,
            // which becomes 8 - 3 = 5.
            tempIndex -= 10;
            tempIndex = 8 - tempIndex;
        }
        else
        {
            sprite.flipX = false;
        }

        string animatorStr = string.Empty;
        if (model.RouteType == RouteDataBase.RouteTypeEnum.MARCH)
        {
            heroPanel.gameObject.SetActive(true);
            var module = model as MapRouteMarchData;
            var hero = BaseConfig<Hero, HeroFactory>.CreateEntity(module.HeroSid);
            if (hero != null)
            {
                heroHead.sprite = ResourceManager.Instance.GetAsset<Sprite>(hero.t_roundness);
            }
            else
            {
                Debug.LogFormat("MapMarchFrame hero sid{0}", module.HeroSid);
            }
            animatorStr = "MapMarch_Anim_";
            animator.Speed = 5;
        }
        else if (model.RouteType == RouteDataBase.RouteTypeEnum.TRANSPORT)
        {
            heroPanel.gameObject.SetActive(false);
            animatorStr = "MapTransport_Anim_";
            animator.Speed = 5;
        }
        else if (model.RouteType == RouteDataBase.RouteTypeEnum.SCOUT)
        {
            heroPanel.gameObject.SetActive(false);
            animatorStr = "MapLineScout_Anim_";
            animator.Speed = 5;
        }

        Debug.LogFormat("angle is {0},index is {1}, offectY:{2}", angle, tempIndex, offectY);

        var angles = frameTroopPanel.localEulerAngles;
        angles.x = offectY;
        frameTroopPanel.localEulerAngles = angles;
        // The clip name is the prefix plus the index, for example MapMarch_Anim_5.
        animator.Play(animatorStr + tempIndex);
        this.index = tempIndex;
    }

    /// <summary>
    /// 角度设置
    /// </summary>
    void SetAngle(float angle)
    {
        
    }
}

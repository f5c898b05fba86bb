/*
 * Sizes and positions a SpriteRenderer frame around a square of map cells, and picks its sprite
 * and tint from a role. UpdateBorder clamps the square to cells 0..599 and scales it at 5 units
 * per cell, plus a margin on each side. It then centres the transform in the x/z plane and assigns
 * ItemRole, whose setter reloads the sprite. ClearBorder removes the sprite and marks the item
 * inactive until the next UpdateBorder.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapBorderItem : MonoBehaviour
{
  /// <summary>
  /// Padding in world units added on each side of the frame; borderWidth pads the x axis and
  /// borderHeight pads the z axis of the placed transform.
  /// </summary>
  [SerializeField] private float borderWidth = 1.5f;
  [SerializeField] private float borderHeight = 1.5f;
  protected SpriteRenderer spriteRender;
  protected int radius;
  protected Vector2Int gamePoint;
  private int legionId;
  private bool isActive;
  protected Role itemRole;

  public Vector2Int GamePoint { get { return gamePoint; } }
  public int Radius { get { return radius; } }
  public Role ItemRole { get { return itemRole; } set { itemRole = value; UpdateRole(); } }
  public bool IsActive { get { return isActive; } }
  public int LegionId { get { return legionId; } set { legionId = value; } }

  protected virtual void Awake()
  {
    isActive = true;
    spriteRender = transform.GetComponent<SpriteRenderer>();
  }

  public void UpdateBorder(int radius, Vector2Int gamePoint, Role role)
  {
    this.radius = radius;
    this.gamePoint = gamePoint;
    // Example: radius 3 at (10,10) gives corners (7,7) and (13,13), a span of 6. The left edge is
    // 7*5-1.5=33.5, the width is 6*5+3+5=38, and the centre is 33.5+19=52.5, which is cell 10 at 5
    // units per cell plus half a cell.
    Vector2 p1 = new Vector2(gamePoint.x - radius, gamePoint.y - radius);
    Vector2 p2 = new Vector2(gamePoint.x + radius, gamePoint.y + radius);
    p1.x = p1.x < 0 ? 0 : p1.x;
    p1.y = p1.y < 0 ? 0 : p1.y;
    p2.x = p1.x > 599 ? 599 : p2.x;
    p2.y = p1.y > 599 ? 599 : p2.y;
    float x = p2.x - p1.x;
    float y = p2.y - p1.y;
    x = p1.x + x > 599 ? 599 - p1.x : x;
    y = p1.y + y > 599 ? 599 - p1.y : y;
    p1.x = p1.x * 5f - borderWidth;
    p1.y = p1.y * 5f - borderHeight;
    x = x * 5f + borderWidth * 2 + 5f;
    y = y * 5f + borderHeight * 2 + 5f;
    // Setting the property instead of the field runs UpdateRole, which puts back the sprite that
    // ClearBorder set to null.
    ItemRole = role;
    transform.localPosition = new Vector3((p1.x + x * 0.5f), 0, (p1.y + y * 0.5f));
    spriteRender.size = new Vector2(x, y);
    UpdateBorderComplete();
  }

  public virtual void ClearBorder()
  {
    isActive = false;
    spriteRender.sprite = null;
  }

  protected virtual void UpdateBorderComplete()
  {
    isActive = true;
  }

  private void UpdateRole()
  {
    switch (itemRole)
    {
      case Role.Self:
        spriteRender.sprite = SpriteAtlasCache.Instance.GetSprite("Map_League_Border", "Map_Terrain");
        Color32 color = ColorCC.whiteColor;
        color.a = 100;
        spriteRender.color = color;
        break;
      case Role.World:
        spriteRender.sprite = SpriteAtlasCache.Instance.GetSprite("Map_World_Border", "Map_Terrain");
        break;
      case Role.Enemy:
        spriteRender.sprite = SpriteAtlasCache.Instance.GetSprite("Map_League_Border", "Map_Terrain");
        Color32 color1 = ColorCC.borderRedColor;
        color1.a = 100;
        spriteRender.color = color1;
        break;
    }
  }

  public enum Role
  {
    Self, World, Enemy
  }

  public static MapBorderItem Create()
  {
    GameObject temp = Core.ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Map/MapBorderControl.prefab", null, false);
    MapBorderItem result = temp.GetComponent<MapBorderItem>();
    return result;
  }
}

/*
 * Holds one roulette slot's configured angle, prize ID and icon; SetData fills the icon and ID
 * from prize data.
 */
using UnityEngine;
using Core;
using UnityEngine.UI;

public class RouletteItem : MonoBehaviour
{
    [SerializeField]
    private ushort angle = 0;

    [SerializeField] protected Image icon = null;

    private short ID;

    public ushort GetAngle()
    {
        return angle;
    }

    public int GetSID()
    {
        return ID;
    }

	/// <summary>
	/// Changes only the local Y rotation and keeps the current X and Z.
	/// </summary>
	public void SetTransformAngle(float y)
	{
        transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, y, transform.localEulerAngles.z);
	}

	public void SetData(GamblingPrizeData data)
    {
        var p = data.Prop;
        icon.sprite = ResourceManager.Instance.GetAsset<Sprite>(p.icon);
        ID = data.ID;
    }
}

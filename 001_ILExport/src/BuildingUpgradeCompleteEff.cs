/*
 * Effect that destroys its own GameObject when Complete is called.
 */
using UnityEngine;

public class BuildingUpgradeCompleteEff : MonoBehaviour {

	public void Complete()
	{
		Destroy(this.gameObject);
	}
}

using UnityEngine;

public class BattleGround : MonoBehaviour
{
    [SerializeField]
    Camera camera = null;

	// Use this for initialization
	void Start ()
    {
		
	}

    // Update is called once per frame
    void Update()
    {

    }
}

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Empty component kept on record prefabs; it holds no state.
/// </summary>
public class RecordItem : MonoBehaviour {

	// Use this for initialization
	void Start ()
    {
		
	}

    // Update is called once per frame
    void Update () {
		
	}
}

/*
 * An empty MonoBehaviour with no fields or behaviour of its own.
 */
using UnityEngine;
using UnityEngine.UI;
using Core;

public class SourceBuildingLockState : MonoBehaviour {
   

}

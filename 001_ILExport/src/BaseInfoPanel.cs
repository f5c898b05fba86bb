/*
 * A panel component whose Awake and Start do nothing.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;

public class BaseInfoPanel : MonoBehaviour {
    protected void Awake() {
    }
    protected void Start() {
    }
}

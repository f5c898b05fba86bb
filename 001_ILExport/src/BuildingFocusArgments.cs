/*
 * Holds per-building values that are set in the Inspector and exposed read-only: the scene
 * position and scale sent with focus commands, and the building size and offset sent with building
 * hint and open commands.
 */
using UnityEngine;

public class BuildingFocusArgments : MonoBehaviour
{
    [Header("场景状态下的位置")]
    [SerializeField]
    protected Vector2 _sceneLT = new Vector2(360, -250);
    public Vector2 SceneLT { get { return _sceneLT; } }
    [Header("场景状态下的缩放比例")]
    [SerializeField]
    protected Vector3 _sceneScale = new Vector3(0.65f, 0.65f, 1);
    public Vector3 SceneScale { get { return _sceneScale; } }
    [Header("建筑的尺寸")]
    [SerializeField]
    protected Vector2 _size = new Vector2(100, 100);
    public Vector2 Size { get { return _size; } }
    [Header("建筑外观的偏移")]
    [SerializeField]
    protected Vector2 _offset;
    public Vector2 Offset { get { return _offset; } }
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The emoji sprites of rich text, each named by its character's code point in hex (e.g.
/// "1f600"), and the pool of emoji objects made from Template.
/// </summary>
public class EmojisElementManager
{
    private static EmojisElementManager _instance;

    public static EmojisElementManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new EmojisElementManager();
            }
            return _instance;
        }
    }

    protected readonly Dictionary<string, Sprite> _emojis = new Dictionary<string, Sprite>();
    protected GameObjectPool _pool;

    public RichTextEmoji Template { get; set; }

    public void AddEmoji(string name, Sprite sprite)
    {
        _emojis[name] = sprite;
    }

    /// <summary>
    /// The sprite of this character, or null when it is not an emoji.
    /// </summary>
    public Sprite GetEmoji(string emojiChar)
    {
        Sprite sprite;
        _emojis.TryGetValue(char.ConvertToUtf32(emojiChar, 0).ToString("x"), out sprite);
        return sprite;
    }

    public GameObject GetInstance()
    {
        if (_pool == null)
        {
            _pool = GameObjectPoolManager.Instance.CreatePool(typeof(EmojisElementManager).Name, Template.gameObject);
        }
        return _pool.Get();
    }

    public void PutInstance(GameObject go)
    {
        _pool.Put(go);
    }
}

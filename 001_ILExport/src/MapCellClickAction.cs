/*
 * Pulses a sprite's alpha as a looping highlight on a map cell using a DOTween sequence. Start
 * loads the sprite and builds the sequence, which fades alpha up to 255 and back down to 100
 * twice, taking 0.5 seconds per step, and then repeats forever. Play shows the object and restarts
 * the pulse, and Close pauses it and hides the object.
 */
using DG.Tweening;
using UnityEngine;

public class MapCellClickAction : MonoBehaviour
{
    private Sequence sequence;
    private SpriteRenderer actionRender;

    void Awake()
    {
        actionRender = transform.GetComponent<SpriteRenderer>();
    }

    // Use this for initialization
    void Start()
    {
        // Start must run before Play or Close, because the sequence they use is only created here.
        actionRender.sprite = SpriteAtlasCache.Instance.GetSprite("MapTerrain_UI_9", "Map_Terrain");
        Color32 startColor = actionRender.color;
        startColor.a = 255;
        Color32 endColor = actionRender.color;
        endColor.a = 100;
        // The sprite starts at alpha 100, so the first tween fades it up.
        actionRender.color = endColor;
        sequence = DOTween.Sequence();
        sequence.Append(actionRender.DOColor(startColor, 0.5f));
        sequence.Append(actionRender.DOColor(endColor, 0.5f));
        sequence.Append(actionRender.DOColor(startColor, 0.5f));
        sequence.Append(actionRender.DOColor(endColor, 0.5f));
        // Keeping the sequence alive after it ends lets Play restart it again and again.
        sequence.SetAutoKill(false);
        sequence.SetLoops(-1, LoopType.Restart).SetEase(Ease.Linear);
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void Play()
    {
        Color32 endColor = actionRender.color;
        // Play starts each pulse from alpha 125, so the first step rises from 125 to 255.
        endColor.a = 125;
        actionRender.color = endColor;
        gameObject.SetActive(true);
        sequence.Restart();
    }

    public void Close()
    {
        sequence.Pause();
        gameObject.SetActive(false);
    }
}

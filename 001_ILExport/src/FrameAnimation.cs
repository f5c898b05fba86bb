/*
 * Plays a FrameModel's sprites on this object's SpriteRenderer, taking one frame step every Speed
 * Update calls. Play sets the model and a start index and shows the first frame. Update then
 * advances with wrap-around; when not repeating, it stops on the last frame and may switch back to
 * the first. Stop clears the state, the shown sprite included.
 */
using UnityEngine;

public class FrameAnimation : ControlEnable
{
    [SerializeField]
    private int speed = 1;

    [SerializeField]
    private bool isRandomCover = true;

    [SerializeField]
    private bool isBackFirst = false;

    [SerializeField]
    private bool isRepeat = true;

    private int counter;
    private bool isPlay;
    private FrameModel frame;
    private int orderIndex;
    private SpriteRenderer sprite;

    private void Awake()
    {
        sprite = GetComponent<SpriteRenderer>();
    }

    void Update()
    {
        if (isPlay)
        {
            counter++;
            // The counter must equal Speed exactly, so a Speed of zero or below never advances; a
            // Speed of 3 changes the sprite every third Update.
            if (counter == speed)
            {
                counter = 0;
                sprite.sprite = Next();

                if (orderIndex == frame.Count - 1)
                {
                    if (!isRepeat)
                    {
                        isPlay = false;
                        if (isBackFirst)
                        {
                            sprite.sprite = frame.GetFirstFrame();
                        }
                    }
                }
            }

        }
    }

    private Sprite Next()
    {
        if (frame == null)
            return null;
        orderIndex++;
        if (orderIndex >= frame.Count)
        {
            orderIndex = 0;
        }

        return frame.GetFrame(orderIndex);
    }

    public void Play(FrameModel model)
    {
        // Calling Play again with the model already playing is ignored, so its position is kept.
        if (isPlay == true && model == frame)
            return;

        isPlay = true;
        frame = model;
        if (isRandomCover)
        {
            // Random.Range with ints excludes its upper bound, so the start index lies in 0 to
            // Count - 2. The first frame is still shown until the first step.
            orderIndex = UnityEngine.Random.Range(0, frame.Count - 1);
        }
        else
        {
            orderIndex = 0;
        }
        counter = 0;
        sprite.sprite = frame.GetFirstFrame();
    }

    public void Play(string cacheKey)
    {
        FrameModel model = FrameCache.Instance.GetCache(cacheKey);
        if (model != null)
        {
            Play(model);
        }
    }

    public void Stop()
    {
        counter = 0;
        isPlay = false;
        orderIndex = 0;
        sprite.sprite = null;
        frame = null;
    }

    public int Speed
    {
        get { return speed; }
        set { speed = value; }
    }

    public bool IsRepeat
    {
        get { return isRepeat; }
        set { isRepeat = value; }
    }

    public bool IsBackFirst
    {
        get { return isBackFirst; }
        set { isBackFirst = value; }
    }

    public bool IsPlay
    {
        get { return isPlay; }
    }
}

/*
 * Lets horizontal drags spin a roulette model and its ball, then starts the turn once the drag
 * ends. OnGUI samples a drag every offsetTime seconds and rotates both transforms 3 degrees per
 * recognized step. Each step adds to pressDownTimer. Mouse-up clears currentVector, and Update
 * then dispatches StartTurn once at least two steps have been counted.
 */
using UnityEngine;
public class RouletteModelItem : MonoBehaviour
{
    Vector2 touchFirst = Vector2.zero , touchSecond = Vector2.zero;
    //当前触摸方向
    private TouchType currentVector = TouchType.empty;
	//timer 累加值大于这个值再计算算拖动方向
    public float offsetTime = 0.1f;
	//触发滑动的距离 大于这个距离才触发滑动事件
    public float slidingDis = 1f;
    //手指拖动时间累加值
    private int pressDownTimer = 0;
    float timer = 0;

    [SerializeField]
    protected Transform ball = null;
    public void SetRoulette(bool value)
    {
        this.gameObject.GetComponent<RouletteModelItem>().enabled = value;
        //不设置按下时间会出现购买界面出现丢失
        pressDownTimer = 0;
    }
    private void Update()
    {
        // Both tests must pass: two or more rotation steps, and no direction still held after
        // mouse-up. Clearing the counter makes StartTurn fire once per spin.
        if (pressDownTimer >= 2 && currentVector == TouchType.empty)
        {
           // 启动转盘
            Core.CMDCenter.DispatchCmd("StartTurn");
            pressDownTimer = 0;
        }
    }

    //滑动方向的数据类型
    private enum TouchType
    {
        empty,
        left,
        right
    }
    //被按下的时间
    public void ClearPressDownTime()
    {
        pressDownTimer = 0;
    }


    void OnGUI()
    {
        // GUI positions are measured from the top, so only events at least 170 pixels down are
        // handled.
        if (Event.current.mousePosition.y >= 170 )
        {
            //抬起事件
            if (Event.current.type == EventType.MouseUp)
            {
                currentVector = TouchType.empty;
            }

            //按下事件
            if (Event.current.type == EventType.MouseDown)
            {
                touchFirst = Event.current.mousePosition;
            }
            else if (Event.current.type == EventType.MouseDrag)
            {
                touchSecond = Event.current.mousePosition;
                timer += Time.deltaTime;
                if (timer > offsetTime)
                {
                    touchSecond = Event.current.mousePosition;
                    Vector2 offset = touchFirst - touchSecond;//2个距离的差为偏移值
                    // offset is start minus current, so a 10-pixel move left gives (10,0). That
                    // passes both tests with slidingDis 1 and rotates along Vector3.up. A mostly
                    // vertical move such as (0,10) matches neither branch.
                    if (offset.y + slidingDis < offset.x && offset.y > -offset.x - slidingDis)
                    {
                        this.gameObject.transform.Rotate(Vector3.up * 3);
                        ball.Rotate(Vector3.up * 3);
                        currentVector = TouchType.left;
                        pressDownTimer++;
                    }
                    else if (offset.y > offset.x + slidingDis && offset.y < -offset.x - slidingDis)
                    {
                        this.gameObject.transform.Rotate(Vector3.down * 3);
                        ball.Rotate(Vector3.down*3);
                        currentVector = TouchType.right;
                        pressDownTimer++;
                    }
                    
                    // Both the timer and the start point reset after each sample, so each step
                    // measures only the movement since the last one.
                    timer = 0;
                    touchFirst = touchSecond;
                }
            }
        }
       
    }

}

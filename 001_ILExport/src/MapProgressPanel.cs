/*
 * Level picker built on a slider: Start fixes the range to 1 to 20, wires the slider and the plus
 * and minus buttons, then Reset moves the slider to the level stored by SetLevel and shows it;
 * SelectValue reads the floored slider value.
 */
using UnityEngine;
using UnityEngine.UI;
using Core;

public class MapProgressPanel : MonoBehaviour
{
    [SerializeField]
    private UISlider level_Slider = null;
    [SerializeField]
    private UIButton reduce_Btn = null; 
    [SerializeField]
    private UIButton add_Btn =null;
    [SerializeField]
    private UIText value_Txt = null;
    private int level;

    public int Level
    {
        get
        {
            return level;
        }
    }

    void Awake()
    {

    }

    /// <summary>
    /// Stores the level only; it reaches the slider when Reset runs, which Start does once.
    /// </summary>
    public void SetLevel(int level)
    {
        this.level = level;
    }

    // Use this for initialization
    void Start()
    {
        level_Slider.minValue = 1;
        level_Slider.maxValue = 20;
        level_Slider.onValueChanged.AddListener(SliderChangeEvent);
        add_Btn.onClick.AddListener(AddEvent);
        reduce_Btn.onClick.AddListener(ReduceEvent);
        Reset();
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void AddEvent()
    {
        // Steps the slider by one; the change goes through onValueChanged, which refreshes the
        // label.
        var currentValue =  level_Slider.value  + 1;
        level_Slider.value = currentValue;
    }

    private void ReduceEvent()
    {
        var currentValue = level_Slider.value - 1;
        level_Slider.value = currentValue;
    }

    private void SliderChangeEvent(float value)
    {
        level_Slider.minValue = 1;
        level_Slider.maxValue = 20;
        // The float value is floored, e.g. 7.9 shows level 7; min and max are set back to 1 and 20
        // on every change, overriding MaxValue.
        int currentValue = Mathf.FloorToInt(value);
        value_Txt.text = Language.Trans("##3028", currentValue);
    }

    public void Reset()
    {
        level_Slider.value = level;
        value_Txt.text = Language.Trans("##3028", level);
    }

    public int MaxValue
    {
        set
        {
            level_Slider.maxValue = value;
        }
    }

    public int SelectValue
    {
        get
        {
            return Mathf.FloorToInt(level_Slider.value);
        }
    }
}

/*
 * Shows a "+N" label and destroys its own GameObject when the attached MyAnimation raises its end
 * event.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// +5Number动画
/// </summary>
public class SourceCollectNumberEff : MonoBehaviour
{

    [SerializeField]
    protected Text _uiText;
    [SerializeField]
    protected MyAnimation _uiAnimation;


    protected void Start()
    {
        _uiAnimation.OnAnimationEndEvent += _uiAnimation_OnAnimationEndEvent;
    }

    private void _uiAnimation_OnAnimationEndEvent(MyAnimation arg1, string arg2)
    {
        Destroy(gameObject);
    }

    public void SetNumber(int number)
    {
        // The sign is simply prefixed, so -5 shows as "+-5".
        this._uiText.text = "+" + number;
    }
}

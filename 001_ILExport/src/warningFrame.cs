/*
 * Shows a single blinking warning frame under `UIManager.Instance.HintRoot`. The static `obj`
 * holds the instance, so `Show` only instantiates the prefab when none exists. `Show` then wires
 * `canvasGroup` and calls `UpdataDisplay`, which runs the same 0.5 s fade loop as the tower button
 * while the flag is set. The frame destroys itself once the flag is found cleared. `OnDestroy`
 * resets `obj`, letting a later `Show` create a fresh frame.
 */
using UnityEngine;
using DG.Tweening;
using Core;

public class WarningFrame : MonoBehaviour
{
    static GameObject obj;
    private CanvasGroup canvasGroup;

    /// <summary>
    /// 初始化功能
    /// </summary>
    private void Start()
    {
    }

    /// <summary>
    /// UI更新
    /// </summary>
    private void UpdataDisplay()
    {
        if (Player.Instance.TowerMgr.TowerAtkWarning)
        {
            this.gameObject.SetActive(true);

            canvasGroup.alpha = 0;
            Twinkle(1);
        }

        else
        {
            Destroy(this.gameObject);
        }
    }
    private void OnDestroy()
    {
        obj = null;
    }
    /// <summary>
    /// 哨塔警告的闪烁
    /// </summary>
    /// <param name="endAlpha">0-1</param>
    private void Twinkle(int endAlpha)
    {
        if (Player.Instance.TowerMgr.TowerAtkWarning)
        {
            // Each completed fade schedules the opposite fade, alternating the alpha between 0 and
            // 1.
            canvasGroup.DOFade(endAlpha, 0.5f).OnComplete(() =>
            {
                if (endAlpha == 1)
                {
                    Twinkle(0);
                }
                else
                {
                    Twinkle(1);
                }
            });
        }

        else
        {
            Destroy(this.gameObject);
        }
    }

    public static void Show()
    {
        if (obj == null)
        {
            obj = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Tower/WarningFrame.prefab", null);
            obj.transform.SetParent(UIManager.Instance.HintRoot, false);
            WarningFrame wf = obj.GetComponent<WarningFrame>();
            // `canvasGroup` is assigned here because `Start` is empty and `UpdataDisplay` uses it
            // immediately, before `Start` would run.
            wf.canvasGroup = wf.transform.GetComponentInChildren<CanvasGroup>();
            wf.UpdataDisplay();
        }
    }
}

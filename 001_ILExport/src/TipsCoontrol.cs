/*
 * Floating toast tips. Each Show instantiates a prefab under the hint root, fills it with text or
 * a custom object, and inserts it at the front of a shared static list. On Start the tip sizes
 * itself, plays a pop-in, hold and fade-out sequence, then destroys itself. The newest tip also
 * trims the list to four and moves older tips up into a stack above it.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Core;

public class TipsCoontrol : MonoBehaviour
{
    private const float DefaultFreeHeight = 27f;  // 默认自由高度，刚好能容下一行文字 理论上文字占23在加上上下4みみら≡(…・ェ・)ゞ
    private const float DefaultFreeComponent = 100f;//默认一行文字的距离

	                                                //========================================================================
	[SerializeField]
	private Text           m_infoText    = null;
	[SerializeField]
	private CanvasGroup    m_canvasGroup = null;
	//========================================================================

	private static List<TipsCoontrol> Instanlist = new List<TipsCoontrol>();//提示实例列表
	private static Color Default_Color=(Color)ColorCC.YELLOW;//默认文字颜色

	/// <summary>
	/// A static counter that gives each move tween a unique id across all tips.
	/// </summary>
	private static int Move_ID = 0;//上升动画ID
	//=============================数据和运行时====================================

	private string  moveid;//上升动画ID

	private Color   fontColor;//文字颜色
	private int     fontSize;//文字大小
	private string  text;//要显示的文本
	private GameObject custom;//自定义的显示内容

	private Sequence m_sq;//动画

	private void Start()
	{
		// Start runs after Show has called SetInfo, so the content is ready when the tip is laid
		// out.
		UpdateDisplay();
	}
	//刷新显示
	protected void UpdateDisplay()
	{
		RectTransform rt = transform as RectTransform;
		Vector2 size = new Vector2();
		if (custom == null)
		{
			m_infoText.text = text;
			m_infoText.fontSize = fontSize;
			m_infoText.color = fontColor;
			size.x = m_infoText.preferredWidth;
			size.y = m_infoText.preferredHeight;
		}
		else//管理自定义内容
		{
			custom.transform.RelativeRect(rt, new Vector3(0.5f, 0.5f, 0), new Vector3(0.5f, 0.5f, 2));
			size.x = (custom.transform as RectTransform).rect.width;
			size.y = (custom.transform as RectTransform).rect.height;
		}

		Vector2 deltaSize = rt.sizeDelta;
		if (size.y > DefaultFreeHeight) {
			// Only taller content grows the tip, e.g. a 50-high text adds 23 to the height.
			deltaSize.y += (size.y - DefaultFreeHeight);
			(transform as RectTransform).sizeDelta = deltaSize;
		}

		ExceDOTween();

		// Only the newest tip (index 0) rearranges the stack; entries above index 3 are closed, so
		// at most four remain.
		if (Instanlist.Count > 1 && Instanlist[0] == this) {
			for (int i = Instanlist.Count - 1; i > 3; --i)
			{
				TipsCoontrol item = Instanlist[i];
				Instanlist.RemoveAt(i);
				item.Close();
			}

			// y starts at this tip's top edge. Each older tip is centred half its height above y,
			// less 25, and y then rises by that tip's height less 25, so neighbours overlap by 25.
			float y = rt.anchoredPosition.y + deltaSize.y * 0.5f;
			for (int i = 1; i < Instanlist.Count; ++i)
			{
				Instanlist[i].ExceMove(y);
				y += ((Instanlist[i].transform as RectTransform).sizeDelta.y - 25f);
			}
		}
	}
	//执行Tween动画
	protected void ExceDOTween()
	{

		// Timeline: a 0.5 s fade-in runs alongside a scale from 0.3 to 1.1 (0.25 s) and back to 1
		// (0.1 s), then a 1.2 s hold, then a 0.5 s fade-out, with Close about 2.05 s after the
		// start.
		transform.localScale = new Vector3(0.3f, 0.3f, 1);
		m_canvasGroup.DOFade(0, 0.5f).From();
		// Targeting this component lets the DOKill in OnDestroy stop the sequence.
		m_sq = DOTween.Sequence().SetTarget(this);
		m_sq.Append(transform.DOScale(new Vector3(1.1f, 1.1f, 1), 0.25f));
		m_sq.Append(transform.DOScale(new Vector3(1f, 1f, 1), 0.1f));
		m_sq.AppendInterval(1.2f);
		m_sq.AppendCallback(()=> {
			m_canvasGroup.DOFade(0, 0.5f);
		});
		m_sq.AppendInterval(0.5f);
		m_sq.AppendCallback(() => {
			m_sq.Kill(false);
			m_sq = null;
			Close();
		});
	}
	//管理位置
	protected void ExceMove(float offsetY)
	{
		// Killing the previous move by its id lets a new stack position replace an unfinished
		// move.
		if (!string.IsNullOrEmpty(moveid))
			DOTween.Kill(moveid);
		moveid = string.Format("TipsControlMove_{0}", Move_ID++);
		RectTransform rt = transform as RectTransform;
		rt.DOAnchorPosY(offsetY + rt.sizeDelta.y * 0.5f - 25f, 0.15f).SetId(moveid);
	}
	//设置提示信息
	protected void SetInfo(string text, Color fontColor, int fontSize)
	{
		this.text = text;
		this.fontColor = fontColor;
		this.fontSize = fontSize;
	}
	//设置详细详情
	protected void SetInfo(GameObject obj)
	{
		this.custom = obj;
		this.custom.transform.SetParent(transform, false);
	}

	//关闭提示
	protected void Close()
	{
		transform.SetParent(null);
		Destroy(this.gameObject);
	}

	private void OnDestroy()
	{
		this.DOKill();
		Instanlist.Remove(this);
	}

	//=============================API=============================

	public static void CloseAll()
	{
		// This loop works on a copy because Close leads to OnDestroy, which edits the list.
		// Destroy is deferred to the end of the frame, so the list is also cleared directly.
		TipsCoontrol[] itemList = Instanlist.ToArray();
		for (int i = itemList.Length - 1; i >= 0; --i)
		{
			itemList[i].Close();
		}

		Instanlist.Clear();
	}

	/// <summary>
	/// 显示提示内容
	/// </summary>
	/// <param name="msg"></param>
	/// <param name="fontColor"></param>
	/// <param name="fontSize"></param>
	public static void Show(string msg, Color fontColor, int fontSize = 24)
	{
		Instant().SetInfo(msg, fontColor, fontSize);
	}

	public static void Show(string msg, int fontSize = 24)
	{
		Instant().SetInfo(msg, Default_Color, fontSize);
	}

	/// <summary>
	/// 自定义显示提示唱知
	/// </summary>
	/// <param name="obj"></param>
	public static void Show(GameObject obj)
	{
		Instant().SetInfo(obj);
	}

	//获得一个提示
	private static TipsCoontrol Instant()
	{
		GameObject obj = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Common/Tips.prefab");
		obj.transform.SetParent(UIManager.Instance.HintRoot, false);
		obj.transform.SetAsLastSibling();
		TipsCoontrol item = obj.GetComponent<TipsCoontrol>();
		// Front insertion keeps the newest tip at index 0, which UpdateDisplay relies on.
		Instanlist.Insert(0, item);
		return item;
	}
}

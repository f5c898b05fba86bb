/*
 * Shows one side's name, portrait and animated health bar in battle. SetHp never jumps the bar:
 * each value waits in a queue, and RunHpAction and ActionHp call each other so the values tween
 * one after another. The bar is fixed to 0–100 in Awake, and the queue is also created there, so
 * SetHp works only after Awake has run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Core;

public class BattlePlayerItem : MonoBehaviour {

    [SerializeField]
    Slider hpSlider = null;

    [SerializeField]
    Text nameLabel = null;

    [SerializeField]
    UIImage headPhoto = null;


    Queue hpQueue;
    /// <summary>
    /// True while a tween is running or queued values remain; it stops SetHp from starting a second
    /// chain that would fight the first.
    /// </summary>
    bool isHpAction;

    void Awake()
    {
        hpQueue = new Queue();
        hpSlider.maxValue = 100f;
        hpSlider.minValue = 0f;
    }

    public void InitData(string name,string headUrl)
    {
        SetPhoto(headUrl);
        SetName(name);
    }
    
    /// <summary>
    /// 设置血量
    /// </summary>
    /// <param name="value"></param>
    public void SetHp(int value)
    {
        // For example, SetHp(80) and then SetHp(50) from idle: the bar reaches 80 after 3 s and 50
        // after 6 s.
        hpQueue.Enqueue(value);

        if (!isHpAction)
            RunHpAction();
    }

    public void SetPhoto(string url)
    {
        Sprite sp = ResourceManager.Instance.GetAsset<Sprite>(url);
        headPhoto.sprite = sp;
    }

    public void SetName(string name)
    {
        nameLabel.text = name;
    }

    void RunHpAction()
    {
        // The chain ends here when the queue is empty, so the next SetHp restarts it.
        if (hpQueue.Count < 1)
        {
            isHpAction = false;
            return;
        }
        isHpAction = true;
        int value = (int)hpQueue.Dequeue();
        ActionHp(value);
    }
    
    void ActionHp(int value)
    {
        Sequence sequence = DOTween.Sequence();
        sequence.Append(hpSlider.DOValue(value, 3f));
        // Runs only after the 3-second tween finishes, which keeps the queued values strictly in
        // order.
        sequence.AppendCallback(() =>
        {
            RunHpAction();
        });
    }

    void Start ()
    {
        
    }
	
	void Update () {
		
	}
}

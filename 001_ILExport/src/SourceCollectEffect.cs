/*
 * Plays the resource-collect effect on the MainSceneEffect_CollectSource command. Five icons are
 * spawned at the given world position. One icon is released every 0.1 s, with a sound, and flies
 * to the matching resource icon in the main-scene UI. Each icon destroys itself when its tween is
 * killed.
 */
using Core;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;


public class SourceCollectEffect : CmdComponent
{
    [SerializeField]
    protected SourceCollectEffectItem effectItemTemplate;

    protected override void Awake()
    {
        base.Awake();
        this.RegistCmd(CMDDef.MainSceneEffect_CollectSource);
    }

    protected void HandleCollectSource(params object[] args)
    {
        // Expected arguments: SourceBuildingType, then a Vector3 world position, then an optional
        // boxed int. Each is unboxed directly, so a wrong type throws InvalidCastException.
        SourceBuildingType type = (SourceBuildingType)args[0];
        Vector3 worldVec = (Vector3)args[1];
        int count = args.Length > 2 ? (int)args[2] : 0;

        Vector3 desPosition;

        // FaMuChang flies to the wood icon and TieKuangChang to the iron icon. Every other type
        // flies to the silver icon.
        if (type == SourceBuildingType.FaMuChang)
        {
            desPosition = MainScene.Instance.UIWoodIcon.position;
        }
        else if (type == SourceBuildingType.TieKuangChang)
        {
            desPosition = MainScene.Instance.UIIronIcon.position;
        }
        else
        {
            desPosition = MainScene.Instance.UISilverIcon.position;
        }
        Debug.LogFormat("desPosition:{0}", desPosition);

        Queue<SourceCollectEffectItem> uiEffQueue = new Queue<SourceCollectEffectItem>(5);
        //UI上播放图标移动
        for (int i = 0; i < 5; i++)
        {
            SourceCollectEffectItem uitemp = Instantiate(effectItemTemplate, transform, false);
            uitemp.Type = type;
            uitemp.transform.position = worldVec;


            uiEffQueue.Enqueue(uitemp);
        }

        // The repeat count equals the queue length, so each of the five calls dequeues exactly one
        // item.
        MonoBehaviourEx_Repeat.Repeat(this, 0.1f, uiEffQueue.Count, i =>
        {
            SingletonBehaviour<AudioManager>.Instance.PlaySound("Audio/Buildings/BuildingSourceCollect.wav", 1);
            SourceCollectEffectItem uiEff = uiEffQueue.Dequeue();

            Tween tween = uiEff.transform.DOMove(desPosition, 0.6f).SetEase(Ease.InCubic);
            if (i == 1)
            {
                tween.onKill = () =>
                {

                    // DOTween kills a tween when it completes by default, so the icon is removed
                    // on arrival.
                    Destroy(uiEff.gameObject);


                };
            }
            else
            {
                tween.onKill = () =>
                {

                    Destroy(uiEff.gameObject);
                };
            }
        });


    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        if (cmd == CMDDef.MainSceneEffect_CollectSource)
        {
            HandleCollectSource(args);
        }
    }

}

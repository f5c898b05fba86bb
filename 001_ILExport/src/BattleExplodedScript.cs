/*
 * Pooled explosion effect: Restart plays both particle systems and calls RemoveObject(3, false) on
 * its pool spawner, and OnDisable stops both, so a reused instance starts from a stopped state.
 */
using DG.Tweening;
using UnityEngine;

/***
 * Date - 2020/12/24
 * Desc - 战斗 核弹 Script
 * ***/
public class BattleExplodedScript : BattleAmmo
{

    [SerializeField]
    private ParticleSystem add_Core03 = null;
    [SerializeField]
    private ParticleSystem keng = null;

    // Use this for initialization
    void Start()
    {
    }

    public override void Restart()
    {
        if (add_Core03.isStopped)
        {
            add_Core03.Play();
        }
        keng.Play();
        poolSpawn.RemoveObject(3, false);
    }

    private void OnDisable()
    {
        add_Core03.Stop();
        keng.Stop();
    }

}

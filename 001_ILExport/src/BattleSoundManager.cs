/*
 * Singleton that plays battle audio through Core.AudioManager from fixed asset paths. Start begins
 * the background music at volume 0.1 and records that it ran, so OnDestroy stops the music only in
 * that case. StopMusic and StopSound set isOver. After that, attack, death and horse-roar requests
 * are ignored, while horse-run, explosion, result and shout sounds still play. Attack and death
 * clips are capped at 3 simultaneous plays per clip, and horse-run and explosion at 1, using
 * GetPlayCountByUrl.
 */
using UnityEngine;

/***
 * Date - 2020/11/10
 * Desc - 音频播放 Manager
 * ***/

public class BattleSoundManager : Core.SingletonBehaviour<BattleSoundManager>
{
    /// <summary>
    /// Once this is true, nothing here sets it back to false for the lifetime of the instance.
    /// </summary>
    private bool isOver = false;
    private bool isAwake;

    /// <summary>
    /// After base.Awake, this assigns sInstance to this component directly.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        Core.SingletonBehaviour<BattleSoundManager>.sInstance = this;
    }

    // Use this for initialization
    private void Start()
    {
        isAwake = true;
        Core.SingletonBehaviour<Core.AudioManager>.Instance.PlayMusic("Audio/Battle/FightBackGound.mp3", 0.1f);
    }


    /// <summary>
    /// 停止背景乐
    /// </summary>
    public void StopMusic()
    {
        isOver = true;
        // The null-conditional calls skip the stop when no AudioManager instance exists.
        Core.SingletonBehaviour<Core.AudioManager>.Instance?.StopAllSounds();
        Core.SingletonBehaviour<Core.AudioManager>.Instance?.StopMusic();
    }

    /// <summary>
    /// 战斗马嘶鸣
    /// </summary>
    public void PlayHorseRoarSound()
    {
        if (isOver)
        {
            return;
        }
        Core.SingletonBehaviour<Core.AudioManager>.Instance.PlaySound("Audio/Battle/HorseRoar.mp3", 1);
    }

    /// <summary>
    /// 骑兵、火枪兵、大炮攻击音效
    /// </summary>
    public void PlayAttack(BattleEnumManager.TroopEnum type)
    {
        if (isOver)
        {
            return;
        }
        switch (type)
        {
            case BattleEnumManager.TroopEnum.Cavalry:
                // Each clip is checked by its own path. For example, with 2 CavalryAttack clips
                // playing, the count is 2 < 3 and a third starts; a fourth request is dropped
                // while 3 are playing.
                if (Core.SingletonBehaviour<Core.AudioManager>.Instance.GetPlayCountByUrl("Audio/Battle/CavalryAttack.mp3") < 3) Core.SingletonBehaviour<Core.AudioManager>.Instance.PlaySound("Audio/Battle/CavalryAttack.mp3", 0.5f);
                break;
            case BattleEnumManager.TroopEnum.FireLock:
                if (Core.SingletonBehaviour<Core.AudioManager>.Instance.GetPlayCountByUrl("Audio/Battle/FockFireAttack.mp3") < 3) Core.SingletonBehaviour<Core.AudioManager>.Instance.PlaySound("Audio/Battle/FockFireAttack.mp3", 0.5f);
                break;
            case BattleEnumManager.TroopEnum.Cannon:
                if (Core.SingletonBehaviour<Core.AudioManager>.Instance.GetPlayCountByUrl("Audio/Battle/CannonAttack.mp3") < 3) Core.SingletonBehaviour<Core.AudioManager>.Instance.PlaySound("Audio/Battle/CannonAttack.mp3", 0.5f);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 盔甲骑兵跑动时传马蹄声
    /// </summary>
    public void PlayHorseRun()
    {
        // This plays only when no HorseRun clip is playing, and it does not check isOver.
        if (Core.SingletonBehaviour<Core.AudioManager>.Instance.GetPlayCountByUrl("Audio/Battle/HorseRun.mp3") < 1) Core.SingletonBehaviour<Core.AudioManager>.Instance.PlaySound("Audio/Battle/HorseRun.mp3", 0.3f);
    }

    /// <summary>
    /// 战斗结果音效
    /// </summary>
    /// <param name="isVictory"></param>
    public void PlayResultSound(bool isVictory)
    {
        // Result sounds skip the isOver check, so they still play after StopSound has silenced
        // combat audio.
        if (isVictory)
        {
            Core.SingletonBehaviour<Core.AudioManager>.Instance.PlaySound("Audio/Battle/Victory.mp3", 0.5f);
        }
        else
        {
            Core.SingletonBehaviour<Core.AudioManager>.Instance.PlaySound("Audio/Battle/Defeat.mp3", 0.5f);
        }
    }

    /// <summary>
    /// 军号呐喊
    /// </summary>

    public void PlayShout()
    {
        Core.SingletonBehaviour<Core.AudioManager>.Instance.PlaySound("Audio/Battle/Shout.mp3", 0.5f);
    }

    /// <summary>
    /// 单位死亡音效
    /// </summary>
    /// <param name="type"></param>
    public void PlayDeathSound(BattleEnumManager.TroopEnum type)
    {
        if (isOver)
        {
            return;
        }
        switch (type)
        {
            case BattleEnumManager.TroopEnum.Cavalry:
                if (Core.SingletonBehaviour<Core.AudioManager>.Instance.GetPlayCountByUrl("Audio/Battle/CavalryDie.mp3") < 3) Core.SingletonBehaviour<Core.AudioManager>.Instance.PlaySound("Audio/Battle/CavalryDie.mp3", 0.5f);
                break;
            case BattleEnumManager.TroopEnum.FireLock:
                if (Core.SingletonBehaviour<Core.AudioManager>.Instance.GetPlayCountByUrl("Audio/Battle/FockFireDie.mp3") < 3) Core.SingletonBehaviour<Core.AudioManager>.Instance.PlaySound("Audio/Battle/FockFireDie.mp3", 0.5f);
                break;
            case BattleEnumManager.TroopEnum.Cannon:
                if (Core.SingletonBehaviour<Core.AudioManager>.Instance.GetPlayCountByUrl("Audio/Battle/CannonFireDie.mp3") < 3) Core.SingletonBehaviour<Core.AudioManager>.Instance.PlaySound("Audio/Battle/CannonFireDie.mp3", 0.5f);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 核弹爆炸音效
    /// </summary>
    public void PlayExplodedSound()
    {
        if (Core.SingletonBehaviour<Core.AudioManager>.Instance.GetPlayCountByUrl("Audio/Battle/Exploded.mp3") < 1) Core.SingletonBehaviour<Core.AudioManager>.Instance.PlaySound("Audio/Battle/Exploded.mp3", 1);
    }

    /// <summary>
    /// 战斗结束混音
    /// </summary>
    public void StopSound()
    {
        isOver = true;
        // Unlike StopMusic, this leaves the music playing and calls the AudioManager without a
        // null check.
        Core.SingletonBehaviour<Core.AudioManager>.Instance.StopAllSounds();
    }

    // Update is called once per frame
    private void Update()
    {

    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // isAwake is set only in Start, so an instance destroyed before Start does not stop the
        // shared music.
        if (isAwake)
            StopMusic();

    }

}

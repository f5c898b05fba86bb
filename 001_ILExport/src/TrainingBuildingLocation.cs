/*
 * Keeps a training building's overlays in step with its build queue and its recruitment. Awake
 * subscribes to the recruit start and complete commands. HandlerCmd, the timer and build
 * completion all end in UpdateProgressBars, either directly or through UpdateState, which also
 * sets the appearance's recruiting flag. UpdateProgressBars chooses between the build bar, a
 * lazily created recruit bar and a soldier collect icon. OpenVerify turns a click on a finished
 * recruitment into a RqtRecruitComplete request.
 */
using UnityEngine;
using Core;

public class TrainingBuildingLocation : UpgradableFunctionBuildingLocation
{
	/// <summary>
	/// 征兵信息条
	/// </summary>
	protected RecruitInfoBar _uiRecruitInfoBar;
	/// <summary>
	/// 士兵收集icon
	/// </summary>
	protected SoldierCollectIcon _uiSoldierCollectIcon;



    protected override void Awake()
    {
        base.Awake();
        this.RegistCmd(CMDDef.Recruit_Began);//收到征兵开始消息时，UI需要更新;
        this.RegistCmd(CMDDef.Recruit_Complete);//收到征兵完成消息时，UI需要更新;
    }

    /// <summary>
    /// Recruiting is true only when a recruit record exists and is not complete; no record, or a
    /// complete one, gives false. The as cast requires the appearance to be a
    /// TrainingBuildingAppearance.
    /// </summary>
    protected override void UpdateState()
    {
        base.UpdateState();

        var r = Player.Instance.BattalionMgr.RecruitMgr.GetRecruitInfo(_type);
        if (r != null)
        {
            if (r.ISComplete())
            {
                //如果征兵完成;
                (_uiBuildingAppearance as TrainingBuildingAppearance).IsRecruiting = false;
            }
            else
            {
                //如果征兵中;
                (_uiBuildingAppearance as TrainingBuildingAppearance).IsRecruiting = true;
            }
        }
        else
        {
            (_uiBuildingAppearance as TrainingBuildingAppearance).IsRecruiting = false;
        }

        UpdateProgressBars();
    }
	
	/// <summary>
	/// 创建征兵条;
	/// </summary>
	protected RecruitInfoBar CreateRecruitInfoBar()
	{
		// Repeated calls return the existing bar, so the per-tick refresh never instantiates a
		// second one. Passing false to Instantiate places the bar relative to this transform, at
		// the progress-bar anchor.
		if (_uiRecruitInfoBar == null)
		{
			var pregab = ResourceManager.Instance.GetAsset<GameObject>("RecruitInfoBar");
			_uiRecruitInfoBar = GameObject.Instantiate(pregab, transform, false).GetComponent<RecruitInfoBar>();
			_uiRecruitInfoBar.GetComponent<RectTransform>().anchoredPosition = _pregressBarAnchoredPosition;
			_uiRecruitInfoBar.BuildingType = this._type;
		}
		return _uiRecruitInfoBar;
	}
	
	/// <summary>
	/// 销毁征兵条;
	/// </summary>
	protected void DestroyRecruitInfoBar()
	{
		// Clearing the field lets a later CreateRecruitInfoBar build a new bar. With no bar, this
		// call does nothing.
		if (_uiRecruitInfoBar != null)
		{
			GameObject.Destroy(_uiRecruitInfoBar.gameObject);
			_uiRecruitInfoBar = null;
		}
	}
	

	/// <summary>
	/// 创建收集士兵图标;
	/// </summary>
	protected SoldierCollectIcon CreateSoldierCollectIcon()
	{
		// Uses the same lazy pattern as the recruit bar, but anchors the icon at the bubble
		// position.
		if (_uiSoldierCollectIcon == null)
		{
			var pregab = ResourceManager.Instance.GetAsset<GameObject>("SoldierCollectIcon");
			_uiSoldierCollectIcon = GameObject.Instantiate(pregab, transform, false).GetComponent<SoldierCollectIcon>();
			_uiSoldierCollectIcon.GetComponent<RectTransform>().anchoredPosition = _bubbleAnchoredPosition;
			_uiSoldierCollectIcon.BuildingType = this._type;
		}
		return _uiSoldierCollectIcon;
	}
	
	/// <summary>
	/// 销毁收集士兵图标;
	/// </summary>
	protected void DestroySoldierCollectIcon()
	{
		if (_uiSoldierCollectIcon != null)
		{
			GameObject.Destroy(_uiSoldierCollectIcon.gameObject);
			_uiSoldierCollectIcon = null;
		}
	}
	
	/// <summary>
	/// 更新 建造或征兵进度条;
	/// 建筑进度优先显示;
	/// </summary>
	protected void UpdateProgressBars()
	{
		var p = Player.Instance;
		// GetFuncBuilding(_type) must return a building here. b is its queued build entry, if
		// there is one.
		var b = p.City.BuildInfosMgr.GetByBuildingId(p.City.GetFuncBuilding(_type).Id);
		var r = p.BattalionMgr.RecruitMgr.GetRecruitInfo(_type);
		
		if (b != null)//存在建筑队列
		{
			if (r != null)//存在征兵队列
			{
				if (r.ISComplete())//征兵队列完成，征兵完成、收获士兵状态
				{
					_uiBuildProgressBar?.gameObject.SetActive(true);//保持显示建造队列;
					DestroyRecruitInfoBar();//销毁征兵进度条;
					// Example: with a finished recruitment, a remaining time of 120 against a free
					// build time of 300 removes the icon, while 400 remaining shows it.
					if (b.GetRemainingtime() <= Player.Instance.GetFreeBuildTime())
					{
						DestroySoldierCollectIcon();//销毁收集士兵图标;
					}
					else
					{
						CreateSoldierCollectIcon();//创建收集士兵图标;
					}
				}
				else
				{
					// Time-sliced rotation, 3 seconds each as the hospital's bars: ServerUTC mod 6
					// below 3 shows the build bar and 3 to 5 shows the recruit bar, so every
					// location switches in step.
					if (ServerDateSync.Instance.ServerUTC % (3 + 3) < 3)
					{
						_uiBuildProgressBar?.gameObject.SetActive(true);//建造、征兵轮转显示状态1：显示建造队列;
						CreateRecruitInfoBar()?.gameObject.SetActive(false);
					}
					else
					{
						_uiBuildProgressBar?.gameObject.SetActive(false);//建造、征兵轮转显示状态2：显示征兵队列;
                        CreateRecruitInfoBar()?.gameObject.SetActive(true);
					}
					DestroySoldierCollectIcon();//销毁收集士兵图标;
				}
			}
			else
			{
				_uiBuildProgressBar?.gameObject.SetActive(true);//未发现征兵队列：显示建造队列;
				DestroyRecruitInfoBar();//销毁征兵进度条;
				DestroySoldierCollectIcon();//销毁收集士兵图标;
			}
		}
		else
		{
			// Without a build entry, the build bar is hidden. A finished recruitment then shows
			// only the collect icon, and a running one shows only the recruit bar.
			_uiBuildProgressBar?.gameObject.SetActive(false);
			if (r != null)//完成征兵,未显示创建士兵bubble;
			{
				if (r.ISComplete())
				{
					DestroyRecruitInfoBar();//销毁征兵进度条;
					CreateSoldierCollectIcon();//创建收集士兵图标;
				}
				else
				{
					CreateRecruitInfoBar()?.gameObject.SetActive(true);
					DestroySoldierCollectIcon();//销毁收集士兵图标;
				}
			}
			else
			{
				DestroyRecruitInfoBar();//销毁征兵进度条;
				DestroySoldierCollectIcon();//销毁收集士兵图标;
			}
		}
	}

    public override bool OpenVerify(bool isTip = true)
    {
        if (base.OpenVerify(isTip)) 
        {
            var recruitInfo = Player.Instance.BattalionMgr.RecruitMgr.GetRecruitInfo(_type);
            if (recruitInfo != null && recruitInfo.ISComplete())
            {
                // A finished recruitment consumes the click: the completion request is sent, and
                // returning false keeps the building from opening.
                new RqtRecruitComplete(recruitInfo).Exec();
                return false;
            }
            else return true;
        }
        return false;
    }

	
	/// <summary>
	/// 处理建造完成消息;
	/// </summary>
	/// <param name="buildInfo"></param>
	protected override void HandleBuildComplate(BuildingBuildInfo buildInfo)
	{
		base.HandleBuildComplate(buildInfo);
		UpdateProgressBars();
	}
	
	/// <summary>
	/// 定时器回调;
	/// </summary>
	protected override void HandleTimer()
	{
		base.HandleTimer();
		// Runs on each timer tick, which drives both the build/recruit rotation and the free-time
		// check.
		UpdateProgressBars();
	}


	public override void HandlerCmd(string cmd, params object[] args)
	{
		base.HandlerCmd(cmd, args);
		
		// Both commands take the same path, and UpdateState ends in UpdateProgressBars.
		if(cmd == CMDDef.Recruit_Complete)//收到征兵完成消息时，UI需要更新;
		{
			UpdateState();
		}
		else if (cmd == CMDDef.Recruit_Began)//收到征兵开始消息时，UI需要更新;
		{
			UpdateState();
		}
	}

}

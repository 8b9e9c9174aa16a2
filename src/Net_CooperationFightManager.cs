/*
 * Runs a two-player cooperative round. The room owner takes the left slot and the other client
 * mirrors that assignment. Only the owner counts the fight time down and broadcasts it. When time
 * reaches zero the round ends, and it is judged on the players' combined silver against three
 * level thresholds. Those thresholds decide success or failure, the star count and the gold
 * credited.
 */
using UnityEngine;
using static ty.tyConfig;

/// <summary>
/// 合作战斗控制器
/// </summary>
public class Net_CooperationFightManager : Singleton<Net_CooperationFightManager>
{
    /// <summary>
    /// Seconds accumulated since the last countdown step; it is reset once it reaches timeInterval.
    /// </summary>
    public float curIntervalTime;
    /// <summary>
    /// Length of one countdown step, so with 0.1 the timer is decremented and synced roughly ten
    /// times a second.
    /// </summary>
    public float timeInterval = 0.1f;
    public Net_PlayerEntity leftPlayer;
    public Net_PlayerEntity rightPlayer;

    /// <summary>
    /// 战斗时间
    /// </summary>
    public float FightTime { get; private set; }

    /// <summary>
    /// Falls back to the initCoin of LevelConfig entry 2001 while no left player is bound.
    /// </summary>
    public int LeftSilver { 
        get 
        { 
            if (leftPlayer)
            {
                return leftPlayer.SilverCoins;
            }
            return StaticDatar.Get.GetJson<LevelConfig>()[2001].initCoin;
        }
    }
    public int RightSilver { 
        get 
        {
            if (rightPlayer)
            {
                return rightPlayer.SilverCoins;
            }
            return StaticDatar.Get.GetJson<LevelConfig>()[2001].initCoin;
        }
    }
    /// <summary>
    /// Combined coins of both players; the win check and the star check both use this total rather
    /// than either player's share.
    /// </summary>
    public int TotalSilver { get { return LeftSilver + RightSilver; } }

    /// <summary>
    /// Init runs from Awake, so GlobalData's current level config and both named player objects
    /// must already exist when this singleton wakes.
    /// </summary>
    protected override void Awake()
    {
        Init();
    }

    /// <summary>
    /// Checks the left slot first. If neither slot holds the local id, it logs an error and returns
    /// null.
    /// </summary>
    public Net_PlayerEntity GetMyPlayer()
    {
        Net_PlayerEntity player = null;
        if(leftPlayer.PlayerID == ty.tyConfig.g_ty_playid)
        {
            player = leftPlayer;
        }
        else if(rightPlayer.PlayerID == ty.tyConfig.g_ty_playid)
        {
            player = rightPlayer;
        }
        else
        {
            Debug.LogError(string.Format("未找到角色！用户id：{0}，left角色id：{1}，right角色id：{2}", ty.tyConfig.g_ty_playid, leftPlayer.PlayerID, rightPlayer.PlayerID));
        }

        return player;
    }

    /// <summary>
    /// True only when the left slot holds the local id, so an id matching neither side also yields
    /// false.
    /// </summary>
    public bool IsLeftPlayer()
    {
        bool isLeft = false;
        if (leftPlayer.PlayerID == ty.tyConfig.g_ty_playid)
        {
            isLeft = true;
        }
        return isLeft;
    }

    public void Init()
    {
        FightTime = GlobalData.Instance.CurLevelConfig.fightTime;
        CreatePlayer();
    }

    public void CreatePlayer()
    {
        // Owner on the left, other player on the right; the non-owner branch assigns the same ids
        // to the same sides, so both clients agree on who is where.
        if (ty.tyConfig.isRoomOwer())//房主是左边人物
        {
            leftPlayer = GameObject.Find("Net_PlayerEntityLeft").GetComponent<Net_PlayerEntity>();
            leftPlayer.SetPlayerID(ty.tyConfig.g_ty_playid);
            rightPlayer = GameObject.Find("Net_PlayerEntityRight").GetComponent<Net_PlayerEntity>();
            rightPlayer.SetPlayerID(ty.tyConfig.getOtherPlayid());
        }
        else
        {
            leftPlayer = GameObject.Find("Net_PlayerEntityLeft").GetComponent<Net_PlayerEntity>();
            leftPlayer.SetPlayerID(ty.tyConfig.getOtherPlayid());
            rightPlayer = GameObject.Find("Net_PlayerEntityRight").GetComponent<Net_PlayerEntity>();
            rightPlayer.SetPlayerID(ty.tyConfig.getMeId());
        }
    }

    private void Start()
    {
        
    }

    /// <summary>
    /// The state change takes effect only on the room owner because ChangeFightState is gated, but
    /// guest spawning is switched on for any client that calls this.
    /// </summary>
    public void StartFight()
    {
        ChangeFightState(FightState.Fighting);
        Net_GuestManager.Instance.StartSpawn = true;
    }

    private void Update()
    {
        // Non-owners never advance the timer themselves.
        if (!isRoomOwer())
        {
            return;
        }

        if (CommonFightManager.Instance.FightState == FightState.Fighting)
        {
            curIntervalTime += Time.deltaTime;

            // Example: frames of 0.04s bring the total to 0.04, 0.08 and then 0.12. At 0.12 the
            // whole 0.12 is subtracted and the total restarts at zero, so elapsed time is kept but
            // the timer moves in steps.
            if (curIntervalTime >= timeInterval)
            {
                //计时逻辑
                SetFightTime(FightTime - curIntervalTime);
                curIntervalTime = 0;
            }
        }
    }

    /// <summary>
    /// 设置战斗时间
    /// </summary>
    /// <param name="time"></param>
    public void SetFightTime(float time)
    {
        FightTime = time;
        // A non-positive time is clamped to zero and ends the game, and the clamped value is the
        // one that gets sent.
        if (FightTime <= 0)
        {
            FightTime = 0;
            GameOver();
        }

        // Only the owner broadcasts, so a non-owner calling this updates only its local value.
        if (isRoomOwer())
        {
            //同步
            msgServer_TwoGame_Cooperation_FighTime.getMe().Send(FightTime);
        }
    }

    /// <summary>
    /// 改变战斗状态
    /// </summary>
    /// <param name="state"></param>
    public void ChangeFightState(FightState state)
    {
        if (isRoomOwer())
        {
            CommonFightManager.Instance.ChangeFightState(state);
        }
    }

    /// <summary>
    /// 游戏结束
    /// </summary>
    public void GameOver()
    {
        ChangeFightState(FightState.GameOver);

        // Success requires the combined silver to reach at least awardCondition1.
        if (IsCompleteTarget())
        {
            Success();
        }
        else
        {
            Failed();
        }
    }

    //合作关卡胜利
    public void Success()
    {
        // The star count picks which configured award is credited.
        int star = CompleteStar();
        Log.LogMsg(string.Format("[结算] 达成目标 [{0}] 颗星", star), LogLevel.Development, LogColor.Gray);

        //攒金币
        SaveAward(star);
        
        // The result screen receives the lowest threshold, the combined total and the star count.
        UI_ShengLiOrBaiShuang.ShowOrHide(true, true, GlobalData.Instance.CurLevelConfig.awardCondition1, TotalSilver, star);
    }

    //合作关卡失败
    public void Failed()
    {
        // On failure, the local player's own coins are credited as gold, not the team total, and
        // the fail screen shows zero stars.
        Log.LogMsg(string.Format("[结算] 未达成最低目标 [{0}] 银币", GlobalData.Instance.CurLevelConfig.awardCondition1), LogLevel.Development, LogColor.Gray);
        Debug.Log(GlobalData.Instance.CurLevelConfig.awardCondition1 + " " +TotalSilver);
        //攒金币
        GlobalData.Instance.AddOrSetGoldCoin(GetMyPlayer().SilverCoins);

        UI_ShengLiOrBaiShuang.ShowOrHide(true, false, GlobalData.Instance.CurLevelConfig.awardCondition1, TotalSilver, 0);

    }

    public int SaveAward(int star)
    {
        int award = 0;
        // Star counts outside 1 to 3, including 0, leave award at 0, and AddOrSetGoldCoin is still
        // called with that 0.
        switch (star)
        {
            case 1:
                award = GlobalData.Instance.CurLevelConfig.award1;
                break;
            case 2:
                award = GlobalData.Instance.CurLevelConfig.award2;
                break;
            case 3:
                award = GlobalData.Instance.CurLevelConfig.award3;
                break;
        }

        GlobalData.Instance.AddOrSetGoldCoin(award);

        return award;
    }

    public bool IsCompleteTarget()
    {
        bool complete = false;
        if (TotalSilver >= GlobalData.Instance.CurLevelConfig.awardCondition1)
        {
            complete = true;
        }

        return complete;
    }

    public int CompleteStar()
    {
        int star = 0;
        // Thresholds are checked from highest down. Example with conditions 100, 200 and 300: a
        // total of 250 misses 300 but reaches 200, giving 2 stars, while 90 gives 0.
        if (TotalSilver >= GlobalData.Instance.CurLevelConfig.awardCondition3)
        {
            star = 3;
        }
        else if (TotalSilver >= GlobalData.Instance.CurLevelConfig.awardCondition2)
        {
            star = 2;
        }
        else if (TotalSilver >= GlobalData.Instance.CurLevelConfig.awardCondition1)
        {
            star = 1;
        }

        return star;
    }
}

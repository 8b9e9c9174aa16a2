/*
 * Runs the single-player fight timer and settles the result. Init takes the level's fight time and
 * creates the player entity. StartFight switches the shared state to Fighting and starts guest
 * spawning. Update counts the timer down only while the shared state is Fighting. At zero,
 * GameOver compares the player's silver coins with the level thresholds and picks Success, which
 * awards coins by star rating, or Failed.
 */
using UnityEngine;

public class OneFightManager : Singleton<OneFightManager>
{
    //玩家

    //玩家实体
    private PlayerEntity player;

    public float FightTime { get; private set; }

    protected override void Awake()
    {
        Init();
    }

    public PlayerEntity GetMyPlayer()
    {
        return player;
    }

    public void Init()
    {
        //初始化有最大值
        FightTime = GlobalData.Instance.CurLevelConfig.fightTime;
        player = PlayerEntityManager.Instance.CreatePlayerEntity();
    }

    // Use this for initialization
    void Start()
    {
        
    }
    //战斗开始
    public void StartFight()
    {
        ChangeFightState(FightState.Fighting);
        //开始生成客人
        GuestManager.Instance.StartSpawn = true;
    }
	
	void Update () {
        if (CommonFightManager.Instance.FightState == FightState.Fighting)
        {
            FightTime -= Time.deltaTime;
            // GameOver sets the state to GameOver, so Update stops counting and the end of the
            // fight is settled once.
            if (FightTime <= 0)
            {
                FightTime = 0;
                GameOver();
            }
        }
    }
    //调整游戏时间
    public void SetFightTime(float time)
    {
        FightTime = time;
    }
    
    //改变战斗状态
    public void ChangeFightState(FightState state)
    {
        CommonFightManager.Instance.ChangeFightState(state);
    }


    //游戏结束
    /// <summary>
    /// 游戏结束
    /// </summary>
    public void GameOver()
    {
        ChangeFightState(FightState.GameOver);
        if (IsCompleteTarget())
        {
            Success();
        }
        else
        {
            Failed();
        }
    }

    //成功
    public void Success()
    {
        int star = CompleteStar();//完成的星级
        Log.LogMsg(string.Format("[结算] 达成目标 [{0}] 颗星",star) , LogLevel.Development, LogColor.Gray);
        SaveAward(star);
        UI_ShengLiOrBai.ShowOrHide(true, true, GlobalData.Instance.CurLevelConfig.awardCondition1, (int)player.silverCoin, star);

    }
    //失败
    public void Failed()
    {
        Log.LogMsg(string.Format("[结算] 未达成最低目标 [{0}] 银币", GlobalData.Instance.CurLevelConfig.awardCondition1), LogLevel.Development, LogColor.Gray);
        // On failure, the player's silver total is added to the gold coin balance instead of a
        // star award.
        GlobalData.Instance.AddOrSetGoldCoin((int)player.silverCoin, true);//增加星币
        UI_ShengLiOrBai.ShowOrHide(true, false, GlobalData.Instance.CurLevelConfig.awardCondition1, (int)player.silverCoin, 0);
    }

    //是否完成目标
    /// <summary>
    /// 是否完成目标
    /// </summary>
    /// <returns></returns>
    private bool IsCompleteTarget()
    {
        // Passing needs the same minimum as one star, awardCondition1.
        bool isComplete = false;
        //目标
        if (player.silverCoin >= GlobalData.Instance.CurLevelConfig.awardCondition1)
        {
            isComplete = true;
        }
        else
        {
            isComplete = false;
        }
        return isComplete;
    }

    //获取完成的星级
    /// <summary>
    /// 获取完成的星级
    /// </summary>
    /// <returns></returns>
    private int CompleteStar()
    {
        // The highest threshold reached wins. Example: conditions 100, 200 and 300 with 250 silver
        // give 2 stars. Success runs only with at least awardCondition1, so it always gets 1 to 3
        // here.
        int star = 0;
        if (player.silverCoin >= GlobalData.Instance.CurLevelConfig.awardCondition3)
        {
            star = 3;
        }
        else if (player.silverCoin >= GlobalData.Instance.CurLevelConfig.awardCondition2)
        {
            star = 2;
        }
        else if(player.silverCoin >= GlobalData.Instance.CurLevelConfig.awardCondition1)
        {
            star = 1;
        }

        return star;
    }

    //保存得到的奖励，数据写入
    /// <summary>
    /// 保存得到的奖励，数据写入
    /// </summary>
    public int SaveAward(int star)
    {
        int award = 0;//得到的星币总数，
        // Stars outside 1 to 3 leave the award at 0, which is still passed on. The return value is
        // the amount added.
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
        GlobalData.Instance.AddOrSetGoldCoin(award, true);//增加星币
        return award;
    }


}

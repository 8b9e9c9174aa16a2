/*
 * Single-player entity that carries at most one item, keeps a silver-coin balance and a facing,
 * and steps its input, controller and state machine each frame. InitEntity calls InitPlayerEntity,
 * which finds the sibling components and registers the states, and this must happen before Start
 * enters PlayerDownIdle. Picking up and buying both place the item in hand through SetGoods, which
 * moves it under showGoodsPos. Buying and selling change the balance through ChangeSilverCoin,
 * which can also show a tip and play a sound.
 */
using UnityEngine;

/// <summary>
/// 单机玩家实体：手上的物品、银币、朝向，键盘输入经 Net_PlayerInputManager 的 PC 按键映射，
/// 移动由状态机 fsm 的八个状态驱动
/// </summary>
public class PlayerEntity : BaseEntity
{
    /// <summary>
    /// The one carried item, null when hands are empty; only SetGoods, PutDownGoods and
    /// SaleResultFood change it.
    /// </summary>
    public BaseEntity handsGoods { get; private set; }
    public Transform showGoodsPos;

    /// <summary>
    /// Stored as a float; ChangeSilverCoin adds with no lower bound, so callers such as the food
    /// material table check affordability first.
    /// </summary>
    public float silverCoin;
    public Vector2 Orientation { get; set; }

    public PlayerController controller;
    public PlayerAnimController animController;
    public Net_PlayerInputManager input;
    public FSM<PlayerEntity> fsm;

    public override void InitEntity()
    {
        base.InitEntity();
        InitPlayerEntity();
    }

    public void InitPlayerEntity()
    {
        showGoodsPos = transform.Find("showGoodsPos");
        // Starts facing down, matching the PlayerDownIdle state that Start enters.
        Orientation = Vector2.down;
        // 初始银币取当前关卡配置
        silverCoin = GlobalData.Instance.CurLevelConfig.initCoin;
        // These three components must sit on the same GameObject, since Update and LateUpdate call
        // into input and controller every frame.
        input = GetComponent<Net_PlayerInputManager>();
        controller = GetComponent<PlayerController>();
        animController = GetComponent<PlayerAnimController>();

        // Every direction state has to be added before Init binds the machine to this entity, or
        // Start cannot switch to it.
        fsm = new FSM<PlayerEntity>();
        fsm.AddState(new PlayerDownIdle());
        fsm.AddState(new PlayerDownMove());
        fsm.AddState(new PlayerLeftIdle());
        fsm.AddState(new PlayerLeftMove());
        fsm.AddState(new PlayerRightIdle());
        fsm.AddState(new PlayerRightMove());
        fsm.AddState(new PlayerUpIdle());
        fsm.AddState(new PlayerUpMove());
        fsm.Init(this);
    }

    protected override void Start()
    {
        // 状态进入时要播动画，所以等动画控制器 Awake 之后再开始
        fsm.Start(typeof(PlayerDownIdle));
    }

    private void Update()
    {
        // Fixed order within one frame: input handling, then the controller step, then the state
        // machine update.
        input.PCControl();
        controller.EveryFrame();
        fsm.UpdateFSM();
    }

    private void LateUpdate()
    {
        input.EveryFrameLateUpdate();
    }

    public void PickUpGoods(BaseEntity goods)
    {
        Log.LogMsg("[玩家] 拿起物品:" + goods._EntityType);
        SetGoods(goods);
        // 这里拿起食物判断是否烧焦/没熟 烧焦/没熟食物不能服务顾客
        if (goods._EntityType == EntityType.ResultFood)
        {
            var food = goods as ResultFood;
            food.ShowBubble();
            // Burnt is checked before undercooked, so food that is both shows only the burnt tip;
            // either way the food stays in hand.
            if (food.HasOverdoneFoodMaterial())
            {
                Singleton<TipUIManager>.Instance.Open<OperationTips>().SetTipsText("烧焦了，请扔到垃圾桶吧！");
                return;
            }
            if (food.HasUndercookedFoodMaterial())
            {
                Singleton<TipUIManager>.Instance.Open<OperationTips>().SetTipsText("有食材未成熟！");
                return;
            }
        }
    }

    public BaseEntity PutDownGoods()
    {
        // Requires something in hand, since handsGoods is dereferenced; the item is detached but
        // not reparented here, so the receiver must place it.
        Log.LogMsg("[玩家] 放下物品: " + handsGoods._EntityType);
        var have = handsGoods;
        handsGoods = null;

        // 放下食物要隐藏气泡
        if (have._EntityType == EntityType.ResultFood)
        {
            var food = have as ResultFood;
            food.HideBubble();
        }

        return have;
    }

    /// <summary>
    /// 买入食材：扣掉食材的价钱，食物拿在手上
    /// </summary>
    public void BuyFoodMaterial(ResultFood food)
    {
        // The price comes from the first food material only; with a cost of 5 the balance drops by
        // 5 and a spend tip and sound follow.
        Log.LogMsg("[玩家] 买入食材：" + food.AllFoodMaterials[0]._FoodMaterialType);
        ChangeSilverCoin(-food.AllFoodMaterials[0].cost, true);
        SetGoods(food);
    }

    public ResultFood SaleResultFood()
    {
        // Requires a ResultFood in hand; its bubble is destroyed rather than hidden, its SalePrice
        // is added, then the hands are emptied.
        Log.LogMsg("[玩家] 卖出食物：" + handsGoods._EntityType);
        Singleton<AudioManager>.Instance.Play("Prefabs/Audio/OperationSucessAudio");

        var food = handsGoods as ResultFood;
        food.DestroyBubble();
        ChangeSilverCoin(food.SalePrice(), true);
        handsGoods = null;
        return food;
    }

    public void SetGoods(BaseEntity goods)
    {
        handsGoods = goods;
        // Zero local position puts the item exactly on the showGoodsPos anchor.
        handsGoods.transform.parent = showGoodsPos;
        handsGoods.transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// 银币变化
    /// </summary>
    /// <param name="change">变化量</param>
    /// <param name="showTips">是否在玩家头上显示变化提示（花钱时还播音效）</param>
    public void ChangeSilverCoin(float change, bool showTips)
    {
        Log.LogMsg("[玩家] 银币变化 " + change);
        silverCoin += change;
        if (showTips)
        {
            // The cast truncates toward zero, so a change of -2.7 is shown as -2 while the balance
            // still falls by 2.7.
            Singleton<TipUIManager>.Instance.Open<SilverTips>().SetTipsText((int)change, showGoodsPos.position);
            // 花钱
            if (change < 0)
            {
                Singleton<AudioManager>.Instance.Play("Prefabs/Audio/ReduceSilverCoinAudio");
            }
        }
    }
}

/*
 * Models one food ingredient and how done it is while cooking. Each subclass fixes the ingredient
 * type, and InitEntity then loads id, prices and the two time thresholds from the static config
 * row for that type. StartCooking or ResumeCooking must run first: time accrues only while the
 * processing state is Cooking, and a NoCook ingredient is lifted to Undercooked there. After that,
 * each UpdateCooking call adds frame time and moves doneness from Undercooked to Cooked to
 * Overdown, swapping the world sprite. Image names for the sprite and the bubble icon are read
 * from config by the current doneness.
 */
using UnityEngine;
using LitJson;
//食材类型，玩家拥有的食材名单
//食材在不同阶段图片会不同
//食材会有数据
//定义为保底食材，作为兜底原料，对客户的需求中是一定存在，不死

public class BaseFoodMaterial : BaseEntity
{
    /// <summary>
    /// Copied from config in GetConfig; the instance image lookups index the config table with it.
    /// </summary>
    public int id;
    public int cost;
    public int sellingPrice;
    /// <summary>
    /// Both thresholds are compared with the same elapsed cookingTime, so overdoneTime is the total
    /// time until burnt, not the extra time after cooked.
    /// </summary>
    public float cookedTime;//熟的时间
    public float overdoneTime;//过熟时间
    /// <summary>
    /// Elapsed cooking time in seconds, accumulated by UpdateCooking; GetConfig leaves it
    /// untouched.
    /// </summary>
    public float cookingTime;//加工时间

    private int ownerID;//表演者ID
    /// <summary>
    /// Two separate states: the processing state decides whether time accrues, and the cook state
    /// holds doneness.
    /// </summary>
    private FoodMaterialState foodMaterialState = FoodMaterialState.NoCook;
    private FoodMaterialCookState foodMaterialCookState = FoodMaterialCookState.NoCook;


    public FoodMaterialType _FoodMaterialType;
    public SpriteRenderer foodSprite;
    /// <summary>
    /// Gives the seconds left to the next threshold: before cooked it counts down to cookedTime,
    /// once cooked to overdoneTime, and Overdown gives 0. Example: cookedTime 5, overdoneTime 8 and
    /// cookingTime 6 in Cooked give 2.
    /// </summary>
    public float leftTime
    {
        get
        {
            float time = 0;
            if (this.foodMaterialCookState == FoodMaterialCookState.NoCook || this.foodMaterialCookState == FoodMaterialCookState.Undercooked)
            {
                time = cookedTime - cookingTime;
            }
            else if (this.foodMaterialCookState == FoodMaterialCookState.Cooked)
            {
                time = overdoneTime - cookingTime;
            }
            return time;
        }
    }
    /// <summary>
    /// Steps forward by adding 1 to the enum's integer value, so it relies on the cook states being
    /// declared in doneness order. Overdown and any later value come back unchanged.
    /// </summary>
    public FoodMaterialCookState NextCookState
    {
        get
        {
            if (foodMaterialCookState >= FoodMaterialCookState.Overdown)
            {
                return foodMaterialCookState;
            }
            else
            {
                return (FoodMaterialCookState)((int)foodMaterialCookState + 1);
            }
        }
    }
    /// <summary>
    /// Gives the label of the state reached next; NoCook and unlisted states give an empty string.
    /// </summary>
    public string NextStateShowName
    {
        get
        {
            string name = "";
            switch (this.foodMaterialCookState)
            {
                case FoodMaterialCookState.NoCook:
                    break;
                case FoodMaterialCookState.Undercooked:
                    name = "成熟";
                    break;
                case FoodMaterialCookState.Cooked:
                    name = "过熟";
                    break;
                case FoodMaterialCookState.Overdown:
                    name = "已过熟";
                    break;
                default:
                    break;
            }
            return name;

        }
    }
    public ResultFood food;//关联的Result食材实体
    //init子类初始化方法重载
    public override void InitEntity()
    {
        base.InitEntity();
        // The entity type is set before InitFoodMaterial runs the type-specific setup.
        _EntityType = EntityType.FoodMaterial;
        InitFoodMaterial();
    }
    //食材的初始化
    public virtual void InitFoodMaterial()
    {
        // Subclass overrides set _FoodMaterialType before calling this base method, which is what
        // makes GetConfig read the right row.
        foodSprite = GetComponent<SpriteRenderer>();
        GetConfig();
    }


    //获取基本配置
    private void GetConfig()
    {
        // The config table is indexed by the type's integer value.
        FoodMaterialConfig config = FoodMaterialManager.Instance.GetConfig(this._FoodMaterialType);
        this.id = config.id;
        this.cost = config.cost;
        this.sellingPrice = config.sellingPrice;
        this.cookedTime = config.cookedTime;
        this.overdoneTime = config.overdoneTime;
    }

    public FoodMaterialCookState GetCookState()
    {
        return foodMaterialCookState;
    }
    public bool IsCooked()
    {
        return foodMaterialCookState == FoodMaterialCookState.Cooked;
    }

    public void ChangeFoodMaterialCookState(FoodMaterialCookState state)
    {
        // Sets doneness directly, without changing the sprite or the processing state.
        foodMaterialCookState = state;
    }
    //开始加工
    public void StartCooking()
    {
        foodMaterialState = FoodMaterialState.Cooking;
        // Only NoCook is lifted to Undercooked. An ingredient that is already Cooked or Overdown
        // keeps its state and goes on from its current cookingTime.
        if (this.foodMaterialCookState == FoodMaterialCookState.NoCook)
        {
            foodMaterialCookState = FoodMaterialCookState.Undercooked;
        }
    }
    //恢复加工
    public void ResumeCooking()
    {
        // Has the same effect as StartCooking.
        foodMaterialState = FoodMaterialState.Cooking;
        if (this.foodMaterialCookState == FoodMaterialCookState.NoCook)
        {
            this.foodMaterialCookState = FoodMaterialCookState.Undercooked;
        }
    }
    //结束加工,准备存入
    public void EndCook()
    {
        // Stops time accruing in UpdateCooking and leaves doneness as it is.
        foodMaterialState = FoodMaterialState.Cooked;
    }
    //更新加工进程
    public void UpdateCooking()
    {
        // Both thresholds are checked in the same call, so a frame that crosses cookedTime and
        // overdoneTime together moves Undercooked to Cooked and then to Overdown. Example:
        // cookedTime 5 and cookingTime 4.9 plus a 0.2 s frame give 5.1, which turns the ingredient
        // Cooked and swaps its sprite.
        if (this.foodMaterialState == FoodMaterialState.Cooking)
        {
            this.cookingTime += Time.deltaTime;
            if (cookingTime >= cookedTime)
            {//熟了
                if (this.foodMaterialCookState == FoodMaterialCookState.Undercooked)
                {
                    this.foodMaterialCookState = FoodMaterialCookState.Cooked;
                    Log.LogMsg("[原料] 成熟了：" + _FoodMaterialType, LogLevel.Development, LogColor.Gray);
                    SetSprite(GetImgNameOfState());
                }
            }
            if (cookingTime >= overdoneTime)
            {//焦了
                if (this.foodMaterialCookState == FoodMaterialCookState.Cooked)
                {
                    //每个类型食材过熟，第一个过熟的播放声音
                    Log.LogMsg("[原料] 过熟了(焦了)：" + _FoodMaterialType, LogLevel.Development, LogColor.Gray);
                    // Checked before this ingredient's own state changes, so the sound and tip
                    // play only when no ingredient of the linked food is already burnt. food must
                    // be set by this point.
                    if (!food.HasOverdoneFoodMaterial())
                    {
                        AudioManager.Instance.Play("Prefabs/Audio/FoodBurntAudio", false, "effect");
                        TipUIManager.Instance.Open<OperationTips>(false).SetTipsText("糟糕！烤焦了！");
                    }
                    this.foodMaterialCookState = FoodMaterialCookState.Overdown;
                    SetSprite(GetImgNameOfState());
                }
            }
        }

    }

    public string GetImgNameNormal()
    {
        // Indexes config by the id copied from config, while the static overload uses the enum's
        // integer value.
        return StaticDatar.Get.GetJson<FoodMaterialConfig>()[id].imgBubbleNormal;
    }
    public static string GetImgNameNormal(FoodMaterialType type)
    {
        return StaticDatar.Get.GetJson<FoodMaterialConfig>()[(int)type].imgBubbleNormal;
    }

    public string GetBubbleImgNameOfState()
    {
        string stateImgName = "";
        // Gives the bubble icon for the current doneness; NoCook and unlisted states share the
        // undercooked icon.
        switch (this.foodMaterialCookState)
        {
            case FoodMaterialCookState.NoCook:
                stateImgName = StaticDatar.Get.GetJson<FoodMaterialConfig>()[id].imgBubbleUndercooked;
                break;
            case FoodMaterialCookState.Undercooked:
                stateImgName = StaticDatar.Get.GetJson<FoodMaterialConfig>()[id].imgBubbleUndercooked;
                break;
            case FoodMaterialCookState.Cooked:
                stateImgName = StaticDatar.Get.GetJson<FoodMaterialConfig>()[id].imgBubbleCooked;
                break;
            case FoodMaterialCookState.Overdown:
                stateImgName = StaticDatar.Get.GetJson<FoodMaterialConfig>()[id].imgBubbleOverdown;
                break;
            default:
                stateImgName = StaticDatar.Get.GetJson<FoodMaterialConfig>()[id].imgBubbleUndercooked;
                break;
        }
        return stateImgName;
    }
    //根据加工状态获取状态名
    private string GetFoodStateName(FoodMaterialCookState state)
    {
        // Gives the display name of a given doneness, or an empty string for unlisted states.
        string stateName = "";
        switch (state)
        {
            case FoodMaterialCookState.NoCook:
                stateName = "未加工";
                break;
            case FoodMaterialCookState.Undercooked:
                stateName = "未成熟";
                break;
            case FoodMaterialCookState.Cooked:
                stateName = "成熟";
                break;
            case FoodMaterialCookState.Overdown:
            stateName = "过熟";
            break;
        }

        return stateName;
    }

    //获取单前状态的图片，图片名
    public string GetImgNameOfState()
    {
        string stateImgName = "";
        // Works like GetBubbleImgNameOfState but reads the world-sprite image fields instead of
        // the bubble ones.
        switch (this.foodMaterialCookState)
        {
            case FoodMaterialCookState.NoCook:
                stateImgName = StaticDatar.Get.GetJson<FoodMaterialConfig>()[id].imgUndercooked;
                break;
            case FoodMaterialCookState.Undercooked:
                stateImgName = StaticDatar.Get.GetJson<FoodMaterialConfig>()[id].imgUndercooked;
                break;
            case FoodMaterialCookState.Cooked:
                stateImgName = StaticDatar.Get.GetJson<FoodMaterialConfig>()[id].imgCooked;
                break;
            case FoodMaterialCookState.Overdown:
                stateImgName = StaticDatar.Get.GetJson<FoodMaterialConfig>()[id].imgOverdown;
                break;
            default:
                stateImgName = StaticDatar.Get.GetJson<FoodMaterialConfig>()[id].imgUndercooked;
                break;
        }
        return stateImgName;
    }

    //设置精灵显示
    public void SetSprite(string spritename)
    {
        // Looks the sprite up by name in the sprite holder of Net_FoodMaterialManager.
        foodSprite.sprite = Net_FoodMaterialManager.Instance.foodSprites.GetSprite(spritename);
    }

    //关闭精灵显示
    public void HideSprite()
    {
        foodSprite.enabled = false;
    }


    //获取名称
    public static string GetNickName(FoodMaterialType type)
    {
        // Unlisted types give an empty string.
        string name = "";
        switch (type)
        {
            case FoodMaterialType.BakeSausage:
                name = "烤肠";
                break;
            case FoodMaterialType.Fillet:
                name = "里脊";
                break;
            case FoodMaterialType.FriedBreadStick:
                name = "油条";
                break;
            case FoodMaterialType.FryPancake:
                name = "面饼";
                break;
            case FoodMaterialType.Lettuce:
                name = "生菜";
                break;
            case FoodMaterialType.Shortcake:
                name = "脆饼";
                break;

        }
        return name;
    }

    //制作食物的时候显示是否成功了
    public virtual void MakeTableShow()
    {
        // The base version only hides the sprite.
        foodSprite.enabled = false;
    }
}

//烤肠
public class FoodMaterialBakeSausage : BaseFoodMaterial
{

    public override void InitFoodMaterial()
    {
        // Each subclass fixes its type before calling the base, so the config row matches the
        // ingredient.
        _FoodMaterialType = FoodMaterialType.BakeSausage;
        base.InitFoodMaterial();
    }

}
//里脊
public class FoodMaterialFillet : BaseFoodMaterial
{
    public override void InitFoodMaterial()
    {
        _FoodMaterialType = FoodMaterialType.Fillet;
        base.InitFoodMaterial();
    }


}
//油条
public class FoodMaterialFriedBreadStick : BaseFoodMaterial
{
    public override void InitFoodMaterial()
    {
        _FoodMaterialType = FoodMaterialType.FriedBreadStick;
        base.InitFoodMaterial();
    }


}
//面饼  保底食材
public class FoodMaterialFryPancake : BaseFoodMaterial
{
    public override void InitFoodMaterial()
    {
        _FoodMaterialType = FoodMaterialType.FryPancake;
        base.InitFoodMaterial();
    }


}
//生菜 保底食材
public class FoodMaterialLettuce : BaseFoodMaterial
{
    public override void InitFoodMaterial()
    {
        _FoodMaterialType = FoodMaterialType.Lettuce;
        base.InitFoodMaterial();
    }

}
//脆饼
public class FoodMaterialShortcake : BaseFoodMaterial
{
    public override void InitFoodMaterial()
    {
        _FoodMaterialType = FoodMaterialType.Shortcake;
        base.InitFoodMaterial();
    }

}

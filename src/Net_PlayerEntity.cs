/*
 * Represents one of the two players in a networked room, on whichever machine it runs. Four role
 * checks compare PlayerID with the local and other player ids in ty.tyConfig and with the
 * room-owner flag. Those checks decide that only the local player's copy gets camera follow and
 * per-frame input and controller calls. They also decide that only the room owner sends coin,
 * held-goods, tip and audio messages to the other machine. Held goods are parented to
 * showGoodsPos, and Net_PlayerEntityManager spawns the left and right player prefabs at tagged
 * spawn points.
 */
using System.Collections;
using System.Collections.Generic;
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;
using ty;

public class Net_PlayerEntity : BaseEntity
{
    public ty.baseSyncObject syncobj;

    public BaseEntity handsGoods { get; private set; }
    public Transform showGoodsPos;
    
    public int SilverCoins
    {
        get => silverCoins;
        // Assigning the property goes through SetSilverCoin, so it also sends the new value when
        // this machine owns the room. Writing silverCoins directly, as ChangeSilverCoin does,
        // skips that send.
        private set => SetSilverCoin(value);
    }
    [SerializeField, SetProperty("SilverCoins")]private int silverCoins;
    public GameObject DownEffect;
    public Vector2 Orientation { get; set; }

    public int PlayerID { get; private set; }

    public Net_PlayerController controller;
    public Net_PlayerInputManager input;

    public ProCamera2D followCam;

    public override void InitEntity()
    {
        base.InitEntity();
        _EntityType = EntityType.Net_PlayerEntity;
        InitPlayerEntity();
    }

    public void InitPlayerEntity()
    {
        // syncobj is fetched before SilverCoins is assigned below, because SetSilverCoin reads
        // syncobj.m_objectId to send the value.
        syncobj = GetComponent<ty.baseSyncObject>();
        showGoodsPos = transform.Find("showGoodsPos");
        DownEffect = transform.Find("DownEffect").gameObject;
        Orientation = Vector2.down;
        
        // The starting coins come from the LevelConfig entry indexed by
        // GlobalData.Instance.CurLevelID.
        LevelConfig levelConfig = StaticDatar.Get.GetJson<LevelConfig>()[GlobalData.Instance.CurLevelID];
        SilverCoins = levelConfig.initCoin;
        input = GetComponent<Net_PlayerInputManager>();
        controller = GetComponent<Net_PlayerController>();
    }

    public void SetPlayerID(int id)
    {
        // PlayerID stays 0 until this is called, and all four role checks compare against it, so
        // it has to be set before Start runs.
        PlayerID = id;
    }

    protected override void Start()
    {
        SetDownEffect();
        // Only the copy this machine controls adds itself to the main camera's ProCamera2D
        // targets.
        if (CanCtr())
        {
            followCam = Camera.main.GetComponent<ProCamera2D>();
            followCam.AddCameraTarget(transform);
        }
    }

    private void Update()
    {
        // Copies of the other player do no input or movement work in this loop.
        if (CanCtr() == false) return;
        
        // Input runs before the controller, so the controller sees this frame's button states.
        input.EveryFrameUpdate();
        
        controller.EveryFrame();
    }

    private void LateUpdate()
    {
        if (CanCtr() == false) return;
        
        input.EveryFrameLateUpdate();
    }

    public void SetDownEffect()
    {
        // DownEffect is hidden on the other player's copy on both machines, so only the local
        // player's copy keeps it.
        if (IsHostOtherPlayer() || IsClientOtherPlayer())
        {
            DownEffect.SetActive(false);
        }
    }

    public void PickUpGoods(BaseEntity goods)
    {
        Log.LogMsg("[玩家] 拿起物品:" + goods._EntityType);
        SetGoods(goods);
        // 这里拿起食物判断是否烧焦/没熟 烧焦/没熟食物不能服务顾客
        if (goods._EntityType == EntityType.Net_ResultFood)
        {
            var food = goods as Net_ResultFood;
            // The food's bubble is shown for every role, before any doneness check.
            food.ShowBubble();
            // On the owner, its own player sees the tip directly, while the other player's tip is
            // sent to that player's machine with msgServerPlayerTips; a client shows nothing here.
            // Burnt is checked first, so food that is both burnt and undercooked shows only the
            // burnt tip.
            if (IsHostPlayer())
            {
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
            else if (IsHostOtherPlayer())
            {
                if (food.HasOverdoneFoodMaterial())
                {
                    msgServerPlayerTips.getMe().Send(PlayerID, "烧焦了，请扔到垃圾桶吧！");
                    return;
                }
                if (food.HasUndercookedFoodMaterial())
                {
                    msgServerPlayerTips.getMe().Send(PlayerID, "有食材未成熟！");
                }
            }
        }
    }

    public BaseEntity PutDownGoods()
    {
        // handsGoods must not be null here, because its type is read for the log before anything
        // else.
        Log.LogMsg("[玩家] 放下物品: " + handsGoods._EntityType);
        var have = handsGoods;
        // Only the reference is cleared; the returned entity's parent and position are left
        // unchanged here.
        handsGoods = null;
        
        // 放下食物要删除气泡
        if (have._EntityType == EntityType.Net_ResultFood)
        {
            var food = have as Net_ResultFood;
            food.HideBubble();
        }
        
        return have;
    }

    public void BuyFoodMaterial(Net_ResultFood food)
    {
        // Only the first material's cost is charged, so the food must hold at least one material.
        Log.LogMsg("[玩家] 买入食材："+food.AllFoodMaterials[0]._FoodMaterialType);
        food.owner = this;
        ChangeSilverCoin(-food.AllFoodMaterials[0].cost);
        SetGoods(food);
    }

    public Net_ResultFood SaleResultFood()
    {
        Log.LogMsg("[玩家] 卖出食物：" + handsGoods._EntityType);

        if (IsHostPlayer())
        {
            Singleton<AudioManager>.Instance.Play("Prefabs/Audio/OperationSucessAudio");
        }
        else if (IsHostOtherPlayer())
        {
            msgServerAudio.getMe().Send("Prefabs/Audio/OperationSucessAudio");
        }
        
        // handsGoods has to be a Net_ResultFood. Its bubble is destroyed, then the sale price is
        // credited, then the hands are emptied.
        var food = handsGoods as Net_ResultFood;
        food.DestroyBubble();
        ChangeSilverCoin(food.SalePrice());
        handsGoods = null;
        return food;
    }

    public void SetGoods(BaseEntity goods)
    {
        handsGoods = goods;
        handsGoods.transform.parent = showGoodsPos;
        handsGoods.transform.localPosition = Vector3.zero;
        
        // Only the room owner reports held goods. A coroutine is used because a newly created
        // object may not have its sync id yet.
        if(ty.tyConfig.isRoomOwer()){
            baseSyncObject obj = goods.GetComponent<baseSyncObject>();
            StartCoroutine(Send(obj));
        }
    }

    public IEnumerator Send(baseSyncObject obj){
        // m_objectId is 0 until an id is assigned, so this checks once per frame and sends only
        // after the goods have a non-zero id.
        while(obj.m_objectId == 0){
            yield return 1;
        }
        msgServerPlayerSetHandGoods.getMe().Send(syncobj.m_objectId, obj.m_objectId);   
    }

    /// <summary>
    /// Sets an absolute amount, and the owner sends that absolute value; ChangeSilverCoin applies
    /// and sends a delta instead.
    /// </summary>
    public void SetSilverCoin(int num)
    {
        silverCoins = num;

        if (ty.tyConfig.isRoomOwer())
        {
            msgServer_Player_SetSilverCoins.getMe().Send(syncobj.m_objectId, num);
        }
    }

    public void ChangeSilverCoin(int change)
    {
        // The coin tip is placed at the held-goods point.
        Vector3 pos = showGoodsPos.position;
        Log.LogMsg("[玩家] 银币变化 "+change);
        // Example: with 20 coins and a change of -5, the total becomes 15. On the owner the -5 is
        // sent as a delta, and a negative change plays the spend sound for the local player.
        silverCoins += change;

        if (ty.tyConfig.isRoomOwer())
        {
            msgServer_Player_ChangeSilverCoins.getMe().Send(syncobj.m_objectId, change);
            
            if (IsHostPlayer())
            {
                Singleton<TipUIManager>.Instance.Open<SilverTips>().SetTipsText(change,pos);
                // 花钱
                if (change < 0)
                {
                    Singleton<AudioManager>.Instance.Play("Prefabs/Audio/ReduceSilverCoinAudio");
                }
            }
        }

        // The tip and sound appear only for the player who is local to each machine: IsHostPlayer
        // on the owner and IsClientPlayer on the client.
        if (IsClientPlayer())
        {
            // 客机在本地显示银币tips
            Singleton<TipUIManager>.Instance.Open<SilverTips>().SetTipsText(change,pos);
            // 花钱
            if (change < 0)
            {
                Singleton<AudioManager>.Instance.Play("Prefabs/Audio/ReduceSilverCoinAudio");
            }
        }
    }

    public bool IsHostPlayer()
    {
        // Example: if the local id is 1 and the other id is 2, then on the owner PlayerID 1 is the
        // host player and 2 is the host's other player. On the client, the same ids give the
        // client player and the client other player.
        return ty.tyConfig.isRoomOwer() && ty.tyConfig.g_ty_playid == PlayerID;
    }

    public bool IsHostOtherPlayer()
    {
        return ty.tyConfig.isRoomOwer() && ty.tyConfig.getOtherPlayid() == PlayerID;
    }

    public bool IsClientPlayer()
    {
        return !ty.tyConfig.isRoomOwer() && ty.tyConfig.g_ty_playid == PlayerID;
    }

    public bool IsClientOtherPlayer()
    {
        return !ty.tyConfig.isRoomOwer() && ty.tyConfig.getOtherPlayid() == PlayerID;
    }

    public void Tips(string tips)
    {
        // Tips only act on the owner: they are shown locally for its own player or sent to the
        // other player's machine.
        if(IsHostPlayer()){
            Singleton<TipUIManager>.Instance.Open<OperationTips>().SetTipsText(tips);
        }
        if(IsHostOtherPlayer()){
            msgServerPlayerTips.getMe().Send(PlayerID, tips);
        }
    }

    public bool CanCtr()
    {
        // True only for the copy that belongs to this machine's player, whether that machine is
        // the owner or the client.
        return IsHostPlayer() || IsClientPlayer();
    }
}

public class Net_PlayerEntityManager: Singleton<Net_PlayerEntityManager>    
{
    public Net_PlayerEntity CreateLeftPlayerEntity()
    {
        // The scene needs a spawn point with this tag; the prefab is instantiated at its position
        // with no rotation.
        var tr = GameObject.FindGameObjectWithTag("Tag_PlayerSpawnPointLeft");
        return Singleton<ProResourcesManager>.Instance.Create("Prefabs/TwoGame/Player/Net_PlayerEntityLeft",tr.transform.position,Quaternion.identity).GetComponent<Net_PlayerEntity>();
    }   
    
    public Net_PlayerEntity CreateRightPlayerEntity()
    {
        var tr = GameObject.FindGameObjectWithTag("Tag_PlayerSpawnPointRight");
        return Singleton<ProResourcesManager>.Instance.Create("Prefabs/TwoGame/Player/Net_PlayerEntityRight",tr.transform.position,Quaternion.identity).GetComponent<Net_PlayerEntity>();
    }   
}

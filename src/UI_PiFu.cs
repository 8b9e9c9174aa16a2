/*
 * Skin shop screen. Start loads every SkinConfig, fills each SkinItem child with its config's id,
 * name and price, shows the player's gold and preselects the worn skin. Selecting an item
 * highlights it, and SetOkBtn then picks okState from GlobalData: None when the item is the
 * current skin, SetSkin when it is owned, and Buy otherwise. OK performs the matching action and
 * recomputes the state. RefreshSkinItems redraws every item's status text from the same ownership
 * data after each change.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class UI_PiFu : PhoneBaseUI
{
    static string ui_name= "UI_PiFu";

    public List<SkinItem> skinItems;
    public SkinItem curItem;
    public Button OKBtn;
    public Button BackBtn;
    public Text okText;
    public OKBtnState okState;

    /// <summary>
    /// The action the OK button will perform for curItem; None means the item is already worn, so
    /// OK only refreshes the button.
    /// </summary>
    public enum OKBtnState
    {
        None = 0,
        Buy,
        SetSkin
    }

    /// <summary>
    /// All skin configs, loaded in Start and searched linearly by GetConfig.
    /// </summary>
    List<SkinConfig> skins;
    private Text gold;


    public static void ShowOrHide(bool flag)
    {
        ShowOrHide(ui_name, flag);
    }

    public static UI_PiFu GetMe()
    {
        return (UI_PiFu)getMe(ui_name);
    }

    public override void Start()
    {

        base.Start();

        skins = StaticDatar.Get.GetJsonList<SkinConfig>();
        skinItems = GetComponentsInChildren<SkinItem>().ToList();
        gold = transform.Find("CurGold/gold").GetComponent<Text>();
        OKBtn = transform.Find("OKBtn").GetComponent<Button>();
        BackBtn = transform.Find("BackBtn").GetComponent<Button>();
        okText = OKBtn.transform.Find("Text").GetComponent<Text>();
        OKBtn.onClick.AddListener(OK);
        BackBtn.onClick.AddListener(Back);
        for (int i = 0; i < skinItems.Count; i++)
        {
            SkinItem item = skinItems[i];
            // An id with no matching config gets a freshly constructed SkinConfig, and the item's
            // skinid is then overwritten with that object's id.
            SkinConfig config = GetConfig(skinItems[i].skinid);
            
            skinItems[i].skinid = config.id;
            skinItems[i].name = config.name;
            // Skin 1001 shows a fixed label instead of its price text, but its price is still
            // passed to SetData.
            if (config.id == 1001)
            {
                skinItems[i].SetData(config.price, "默认皮肤");
            }
            else
            {
                skinItems[i].SetData(config.price, config.price+"");
            }
            // item is a local declared inside the loop body, so each listener selects its own
            // SkinItem.
            skinItems[i].Btn.onClick.AddListener(()=> { ClickSkinItem(item);});

        }
        gold.text = GlobalData.Instance.ProGameData.GoldCoins + "";

        // Preselects the skin currently worn; if none matches, curItem stays unset and OK does nothing.
        InitCurSkinItem();
    }

    void InitCurSkinItem()
    {
        for (int i = 0; i < skinItems.Count; i++)
        {
            // This compares against ProGameData.CurSkin, while SetOkBtn and RefreshSkinItems read
            // GlobalData.CurSkin.
            if (GlobalData.Instance.ProGameData.CurSkin == skinItems[i].skinid)
            {
                ClickSkinItem(skinItems[i]);
                break;
            }
        }
    }

    public SkinConfig GetConfig(int skinid)
    {
        for (int i = 0; i < skins.Count; i++)
        {
            if (skins[i].id == skinid)
                return skins[i];
        }
        // A missing id yields a new default config rather than null, so Start can read config.id
        // without a null check.
        return new SkinConfig();
    }

    public override void OnBack()
    {
        Back();
    }


    public void Back()
    {
        ShowOrHide(false);
    }

    public void OK()
    {
        // curItem stays null until InitCurSkinItem or a click selects an item.
        if (curItem == null) return;
        switch (okState)
        {
            case OKBtnState.Buy:
                 BuySkin(curItem);
                break;
            case OKBtnState.SetSkin:
                 SetSkin(curItem);
                break;
            case OKBtnState.None:
                break;
        }

        // The state is recomputed after the action, so okState and the label follow the ownership
        // and worn skin that GlobalData now reports, not the state from before the press.
        SetOkBtn(curItem);
    }

    public void ClickSkinItem(SkinItem item)
    {
        // A single pass over the list: the matching item becomes curItem and is highlighted, and
        // every other item loses its highlight. If item is not in the list, all highlights are
        // cleared and curItem keeps its old value.
        for (int i = 0; i < skinItems.Count; i++)
        {
            if (skinItems[i] == item)
            {
                curItem = item;
                item.btnSelectImg.enabled = true;
                SetOkBtn(item);
                continue;
            }
            skinItems[i].btnSelectImg.enabled = false;
        }
        RefreshSkinItems();
    }

    public void SetOkBtn(SkinItem item)
    {
        // The worn check comes first, so the current skin gets None even though it is also owned.
        if (GlobalData.Instance.CurSkin == item.skinid)
        {
            okState = OKBtnState.None;
            okText.text = "已穿戴";
        }
        else if (GlobalData.Instance.HasSkin(item.skinid))
        {
            okState = OKBtnState.SetSkin;
            okText.text = "点击穿戴";
        }
        else if(!GlobalData.Instance.HasSkin(item.skinid)) 
        {
            okState = OKBtnState.Buy;
            okText.text = "点击购买";
        }
        RefreshSkinItems();

    }

    private void BuySkin(SkinItem item)
    {
        // An already owned skin produces no tip, no sound and no change.
        if (!GlobalData.Instance.HasSkin(item.skinid))
        {
            // Gold equal to the price is enough; 500 gold buys a 500-price skin. The gold label is
            // re-read after GlobalData.BuySkin, so it shows the post-purchase total.
            if (GlobalData.Instance.ProGameData.GoldCoins >= item.price)
            {
                // Opened without caching, so each purchase attempt creates a new tip instance from
                // the prefab.
                TipUIManager.Instance.Open<OperationTips>().SetTipsText("购买成功");
                Singleton<AudioManager>.Instance.Play("Prefabs/Audio/OperationSucessAudio",false,"effect");
                GlobalData.Instance.BuySkin(item.skinid);
                gold.text = GlobalData.Instance.ProGameData.GoldCoins + "";
            }
            else
            {
                Singleton<AudioManager>.Instance.Play("Prefabs/Audio/OperationFailedAudio",false,"effect");
                TipUIManager.Instance.Open<OperationTips>().SetTipsText("金币不足！");
            }
        }
    }

    public void SetSkin(SkinItem item)
    {
        // Only an owned skin can be worn, so an unowned item reaching here does nothing.
        if (GlobalData.Instance.HasSkin(item.skinid))
        {
                TipUIManager.Instance.Open<OperationTips>().SetTipsText("穿戴成功!");
                Singleton<AudioManager>.Instance.Play("Prefabs/Audio/OperationSucessAudio",false,"effect");
                GlobalData.Instance.SetCurSkin(item.skinid);
        }
    }

    public void RefreshSkinItems()
    {
        for (int i = 0; i < skinItems.Count; i++)
        {
            // The worn item is shown in green; every other item is shown in white with either the
            // owned label or its price.
            if (GlobalData.Instance.CurSkin == skinItems[i].skinid)
            {
                skinItems[i].showText.text = "已穿戴";
                skinItems[i].showText.color = Color.green;
            }
            else
            {
                if (GlobalData.Instance.HasSkin(skinItems[i].skinid))
                {
                    skinItems[i].showText.text = "已拥有";
                }
                else
                {
                    skinItems[i].showText.text = skinItems[i].price + "";
                }
                skinItems[i].showText.color = Color.white;
            }
        }
    }

}

/*
 * Level selection screen. At Start, each LevelSelectItem child gets initCoin, awardCondition1 and
 * fightTime from the LevelConfig entry for its id. Its button is wired to store that id as the
 * fight level and load the OneFight scene. Both the back button and the back action hide the
 * screen.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class UI_NanDu : PhoneBaseUI
{
    static string ui_name="UI_NanDu";
    private List<LevelSelectItem> selectItems;
    public Button backBtn;

    public static void ShowOrHide(bool flag)
    {
        ShowOrHide(ui_name,flag);
    }

    private void Awake()
    {
        // Found in Awake so the button already exists when Start attaches its listener.
        backBtn = transform.Find("BackBtn").GetComponent<Button>();
    }

    public override void Start()
    {
        base.Start();
        selectItems = GetComponentsInChildren<LevelSelectItem>().ToList();
        for (int i = 0; i < selectItems.Count; i++)
        {
            SetSelectItem(selectItems[i]);
        }
        backBtn.onClick.AddListener(Back);
    }

    private void SetSelectItem(LevelSelectItem item)
    {
        var level = StaticDatar.Get.GetJson<LevelConfig>()[item.id];
        item.initCoin = level.initCoin;
        item.awardCondition1 = level.awardCondition1;
        item.fightTime = level.fightTime;
        // The lambda captures this method's own parameter, so each button selects its own item
        // rather than sharing a loop variable.
        item.Btn.onClick.AddListener(() => { CliclkLevel(item);});


    }

    private void CliclkLevel(LevelSelectItem item)
    {
        // The level is stored in GlobalData before the scene load is requested.
        GlobalData.Instance.SetFightLevel(item.id);
        Singleton<ProSceneManager>.Instance.Load("OneFight");
    }

    private void Back()
    {
        ShowOrHide(false);
    }

    public override void OnBack()
    {
        Back();
    }


}

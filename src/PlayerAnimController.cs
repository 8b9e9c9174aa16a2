/*
 * Shows one of four Spine skeletons found under skin/, chosen by the skin id read from GlobalData
 * in Awake. It plays looping animations on track 0 of that skeleton for each facing, moving or
 * idle. The player states call the Play methods when they are entered.
 */
using UnityEngine;

public class PlayerAnimController : MonoBehaviour
{
    private PlayerController playerCtr;
    private PlayerEntity player;
    public Spine.Unity.SkeletonAnimation defaultSkin;
    public Spine.Unity.SkeletonAnimation boy;
    public Spine.Unity.SkeletonAnimation girl;
    public Spine.Unity.SkeletonAnimation cat;
    public Spine.Unity.SkeletonAnimation curSkin;
    public KeyCode curKey;
    public int skinID;
    private void Awake()
    {
        // The id is read once in Awake, so later changes in GlobalData do not switch the shown
        // skeleton.
        skinID = GlobalData.Instance.CurSkin;

        // Each Find throws if its child path is missing, so all four skin objects must exist
        // before SetSkin runs.
        defaultSkin = transform.Find("skin/default").GetComponent<Spine.Unity.SkeletonAnimation>();
        boy = transform.Find("skin/boy").GetComponent<Spine.Unity.SkeletonAnimation>();
        girl = transform.Find("skin/girl").GetComponent<Spine.Unity.SkeletonAnimation>();
        cat = transform.Find("skin/cat").GetComponent<Spine.Unity.SkeletonAnimation>();
        SetSkin(skinID);
        playerCtr = GetComponent<PlayerController>();
        player = GetComponent<PlayerEntity>();
    }
    public void ChangeSkin(int id)
    {
    }

    public void SetSkin(int skinid)
    {
        // Any id other than 1001–1004 keeps the previous curSkin, which is null on first call, so
        // all four skins are hidden and later animation calls throw. Only curSkin is shown.
        var skinsList = new[] { defaultSkin, cat, girl, boy };
        // Ids map as 1001 default, 1002 boy, 1003 girl and 1004 cat. The order of skinsList does
        // not matter because each entry is compared to curSkin.
        if (skinid == 1001) curSkin = defaultSkin;
        if (skinid == 1002) curSkin = boy;
        if (skinid == 1003) curSkin = girl;
        if (skinid == 1004) curSkin = cat;
        for (int i = 0; i < skinsList.Length; i++)
        {
            skinsList[i].gameObject.SetActive(skinsList[i] == curSkin);
        }
    }
    private void Update()
    {
    }
    /// <summary>
    /// SetAnimation on track 0 with loop true replaces whatever track 0 was playing.
    /// </summary>
    public void PlayAnim(string name)
    {
        curSkin.state.SetAnimation(0, name, true);
    }
    /// <summary>
    /// Each move name has an idle counterpart with the _daiji suffix, which the PlayIdle methods
    /// below use.
    /// </summary>
    public void PlayMoveLeft() { curSkin.state.SetAnimation(0, "zuoce", true); }
    public void PlayMoveRight() { curSkin.state.SetAnimation(0, "youce", true); }
    public void PlayMoveUp() { curSkin.state.SetAnimation(0, "beimian", true); }
    public void PlayMoveDown() { curSkin.state.SetAnimation(0, "zhengmian", true); }

    public void PlayIdleLeft() { curSkin.state.SetAnimation(0, "zuoce_daiji", true); }
    public void PlayIdleRight() { curSkin.state.SetAnimation(0, "youce_daiji", true); }
    public void PlayIdleUp() { curSkin.state.SetAnimation(0, "beimian_daiji", true); }
    public void PlayIdleDown() { curSkin.state.SetAnimation(0, "zhengmian_daiji", true); }
    /// <summary>
    /// Returns an empty string and logs an error for any vector that is not exactly one of the four
    /// unit directions.
    /// </summary>
    private string GetIdleAnimName(Vector2 orientation)
    {
        string animName = "";
        if (Vector2.up == orientation)
        {
            animName = "beimian_daiji";
        }
        else if (Vector2.down == orientation)
        {
            animName = "zhengmian_daiji";
        }
        else if (Vector2.left == orientation)
        {
            animName = "zuoce_daiji";
        }
        else if (Vector2.right == orientation)
        {
            animName = "youce_daiji";
        }
        else
        {
            Debug.LogError("传入的方向错误：" + orientation);
        }
        return animName;
    }
    private string GetMoveAnimName(Vector2 orientation)
    {
        string animName = "";
        if (Vector2.up == orientation)
        {
            animName = "beimian";
        }
        else if (Vector2.down == orientation)
        {
            animName = "zhengmian";
        }
        else if (Vector2.left == orientation)
        {
            animName = "zuoce";
        }
        else if (Vector2.right == orientation)
        {
            animName = "youce";
        }
        else
        {
            Debug.LogError("传入的方向错误：" + orientation);
        }
        return animName;
    }
}

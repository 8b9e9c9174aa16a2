/*
 * Holds the shared fight state for a scene and tells listeners when it changes. Instance finds an
 * existing component or creates a new object that carries one, and Awake resets the state to
 * NoStart. ChangeFightState raises OnChangeFightState with the old and new state and then stores
 * the new one. On levels 2001 and 2002 it also sends the state through
 * msgServer_TwoGame_ChangeFightState when isRoomOwer returns true. SetFightState only stores the
 * state.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using LitJson;

/// <summary>
/// 战斗管理类
/// </summary>
public class CommonFightManager : MonoBehaviour {
    private static CommonFightManager _instance;
    public static CommonFightManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = GameObject.FindObjectOfType<CommonFightManager>();
                if (_instance == null)
                {
                    GameObject go = new GameObject();
                    // AddComponent runs Awake at once, so a freshly created instance already
                    // starts at NoStart.
                    _instance = go.AddComponent<CommonFightManager>();
                    go.name = _instance.GetType().ToString();
                }
            }
            return _instance;

        }
    }
    public static CommonFightManager GetInstance()
    {
        return Instance;
    }
    [SerializeField]
    [SetProperty("FightState")]
    FightState fightState=new FightState();//战斗状态
    public FightState FightState { get; private set; }


    void Awake()
    {
        Init();
    }
    #region  战斗状态Init
    /// <summary>
    /// 事件，如果需要监听FightState的变化会通知用户
    /// </summary>
    /// <param name="before"></param>
    /// <param name="after"></param>
    public delegate void ChangeFightStateHandler(FightState before, FightState after);
    public event ChangeFightStateHandler OnChangeFightState;

    /// <summary>
    /// 战斗状态管理器
    /// </summary>
    private void Init()
    {
        this.FightState = FightState.NoStart;
    }

    /// <summary>
    /// 改变战斗状态，里面会做一些同步状态的通知
    /// </summary>
    /// <param name="state"></param>
    public void ChangeFightState(FightState state)
    {
        if (OnChangeFightState != null)
        {
            // The event is raised before the assignment, so handlers that read FightState still
            // see the old value while the new one arrives as the second argument.
            OnChangeFightState(this.FightState, state);
        }
        this.FightState = state;
        // On the two-player levels only the room-owner side sends the change, so the other side
        // receives it rather than sending its own.
        if (GlobalData.Instance.CurLevelID == 2001 || GlobalData.Instance.CurLevelID == 2002)
        {//双人关
            if (ty.tyConfig.isRoomOwer())
            {
                //做方同步
                msgServer_TwoGame_ChangeFightState.getMe().Send(state);
            }

        }

    }

    /// <summary>
    /// 单纯更改战斗状态，不做其他
    /// </summary>
    /// <param name="state"></param>
    public void SetFightState(FightState state)
    {
        this.FightState = state;
    }
    #endregion

}

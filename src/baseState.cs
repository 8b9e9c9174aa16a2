//动画状态基类
public enum StateType
{
    /// <summary>
    /// Members without an initializer count up from the previous value, so e_none through e_walk
    /// are 0 to 9, and e_ai_summon and e_hmove become 1001 and 1002.
    /// </summary>
    e_none,
    e_idle,
    e_patroller,
    e_look_around,
    e_chase,
    e_fight,
    e_Ghost,
    e_catch,
    e_caughtAlert,
    e_walk,
    e_ai_actor = 100,
    e_ai_warrior = 110,
    e_ai_wizm = 120,
    e_ai_son = 200,
    e_ai_prairie_dog = 300,
    e_ai_sniper = 400,
    e_ai_soldier = 410,
    e_ai_fat = 420,
    e_ai_fattank = 430,
    e_ai_seekerrocket = 400,
    e_critter,
    e_die,
    e_ai_boss = 1000,
    e_ai_summon,
    e_hmove,

    e_player = 10000,

}

public class baseState
{
    /// <summary>
    /// Key under which baseStateMgr stores and finds this state; subclasses set it in their
    /// constructor.
    /// </summary>
    public StateType e_Type = StateType.e_none;

    public basePlayer _player;

    /// <summary>
    /// Sent to the current state when another is requested; in changeState false cancels the
    /// switch.
    /// </summary>
    public virtual bool ExternalEvent(StateType key, string data) { return true; }

    /// <summary>
    /// Sent to the target state; changeState calls it first with defaults, then with key and data.
    /// </summary>
    public virtual bool InternalEvent(StateType key = StateType.e_none, string data = "") { return true; }

    public virtual void shutdown() { return; }

    /// <summary>
    /// Called each manager update while current; the manager ignores the result.
    /// </summary>
    public virtual bool update() { return true; }
}

//空闲
public class baseState_idle : baseState
{
    public baseState_idle()
    {
        e_Type = StateType.e_idle;
    }
    public override bool ExternalEvent(StateType key, string data)
    {
        return true;
    }
    public override bool InternalEvent(StateType key = StateType.e_none, string data = "")
    {
        return true;
    }

    public override void shutdown()
    {
    }

    public override bool update()
    {

        return true;
    }
}

using UnityEngine;
/// <summary>
///实体对象基类
/// </summary>
public class BaseEntity : MonoBehaviour
{
    #region Info
    /// <summary>
    /// 实体类型
    /// </summary>
    public EntityType _EntityType;
    #endregion

    /// <summary>
    /// 对象Id
    /// </summary>
    protected int EntityObjID;
    /// <summary>
    /// 获取ID
    /// </summary>
    /// <returns></returns>
    public int GetObjId()
    {
        return EntityObjID;
    }
    /// <summary>
    /// 设置ID
    /// </summary>
    /// <param name="id"></param>
    private void SetObjID(int id)
    {
        this.EntityObjID = id;
    }

    /// <summary>
    /// 初始化实体
    /// </summary>
    public virtual void InitEntity()
    {
        // The ID must be set before AddEntity, because the manager keys entries by GetObjId.
        SetObjID(Singleton<EntityManager>.Instance.CreateID());
        Singleton<EntityManager>.Instance.AddEntity(this);
    }
    /// <summary>
    /// Subclasses that override Awake must call base.Awake, or the entity is never registered.
    /// </summary>
    protected virtual void Awake()
    {
        InitEntity();
    }
    // Use this for initialization
    protected virtual void Start()
    {

    }

}

/*
 * Maps integer ids to live entities, hands out ids that are not already keys, and destroys an
 * entity's GameObject when it is removed. BaseEntity calls CreateID and then AddEntity from its
 * Awake, so entities register as soon as they wake.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 实体管理器
/// </summary>

public class EntityManager : Singleton<EntityManager>
{
    /// <summary>
    /// 实体对象ID列表
    /// </summary>
    private Dictionary<int, BaseEntity> m_entityUUIDDic = new Dictionary<int, BaseEntity>();



    void Update()
    {

    }
    /// <summary>
    /// 移除实体对象
    /// </summary>
    /// <param name="id"></param>
    public void RemoveEntity(int id)
    {
        BaseEntity _entity = null;
        if (m_entityUUIDDic.TryGetValue(id, out _entity))
        {
            m_entityUUIDDic.Remove(id);
            // The entry is removed before Destroy, so lookups by this id fail at once, even though
            // Unity only destroys the object at the end of the frame.
            UnityEngine.Object.Destroy(_entity.gameObject);
        }
    }
    /// <summary>
    /// 添加实体对象
    /// </summary>
    /// <param name="entity"></param>
    public void AddEntity(BaseEntity entity)
    {
        if (entity == null) return;
        if (!m_entityUUIDDic.ContainsKey(entity.GetObjId()))
        {
            m_entityUUIDDic.Add(entity.GetObjId(), entity);
        }
        else
        {
            // A second entity with the same id replaces the first in the dictionary without
            // destroying it.
            m_entityUUIDDic[entity.GetObjId()] = entity;
        }
    }


    /// <summary>
    /// 获取实体对象
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public BaseEntity GetEntity(int id)
    {
        BaseEntity _entity = null;
        if (!m_entityUUIDDic.TryGetValue(id, out _entity))
        {
            Debug.LogError("未找到对象：" + id);
        }
        // On a miss the error is logged and null is returned, so callers must check the result.
        return _entity;
    }
    /// <summary>
    /// 创建ID
    /// </summary>
    /// <returns></returns>
    public int CreateID()
    {
        int id = 0;
        do
        {
            // Asks Utility.CreateUUID again until the id is not a key; the id is only taken once
            // AddEntity stores it.
            id = Utility.CreateUUID();
        } while (m_entityUUIDDic.ContainsKey(id));
        return id;
    }
}

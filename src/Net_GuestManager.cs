/*
 * Spawns guests on the room owner for two sides, each with its own serving tables, dictionary of
 * guests, counter and spawn timer. Init splits every Net_ServingTable in the scene by its Left
 * flag. Each frame, while fighting and StartSpawn is set, a side with fewer guests than tables
 * builds up time and then creates a guest at its first free table. Once the new guest has a sync
 * id, the table pairing is sent to clients. RemoveGuest drops a guest from whichever side holds
 * it.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Spine.Unity;
using UnityEngine;
using Random = UnityEngine.Random;

public class Net_GuestManager : Singleton<Net_GuestManager>
{
    /// <summary>
    /// Keyed by GetObjId; the count is compared with the side's table count to decide whether to
    /// spawn.
    /// </summary>
    public Dictionary<int, Net_Guest> guestsLeft = new Dictionary<int, Net_Guest>();
    public Dictionary<int, Net_Guest> guestsRight = new Dictionary<int, Net_Guest>(); 
    /// <summary>
    /// These only ever grow; they count the guests created per side and choose the spawn interval.
    /// </summary>
    public int indexLeft;
    public int indexRight;

    public List<Net_ServingTable> servingTables = new List<Net_ServingTable>();
    public List<Net_ServingTable> leftServingTables = new List<Net_ServingTable>();
    public List<Net_ServingTable> rightServingTables = new List<Net_ServingTable>();

    public bool StartSpawn = false;

    private float spawntimeLeft;
    private float spawntimeRight;
    private void Start()
    {  
        Init();
    }
    public void Init()
    {
        servingTables.Clear();
        leftServingTables.Clear();
        rightServingTables.Clear();

        // Replaces the list with the tables in the scene; a table goes left when Left is true and
        // right otherwise.
        servingTables = FindObjectsOfType<Net_ServingTable>().ToList();
        for (int i = 0; i < servingTables.Count; i++)
        {
            if (servingTables[i].Left)
            {
                leftServingTables.Add(servingTables[i]);
            }
            else if (servingTables[i].Left == false)
            {
                rightServingTables.Add(servingTables[i]);
            }
        }
    }
    #region Create
    /// <summary>
    /// 这个接口用于外接 客人 创建时调用
    /// </summary>
    public Net_Guest CreateLeft()
    {
        // Tables are fetched again if the side has none yet.
        if (leftServingTables.Count == 0)
        {
            Init();
        }
        var table = GetServingTableLeft();
        var guest = Create(table);
        table.SetGuest(guest);
        guest.index = indexLeft++;
        // Dictionary.Add throws if the same object id is added twice.
        guestsLeft.Add(guest.GetObjId(), guest);
        return guest;
    }
    public Net_Guest CreateRight()
    {
        if (rightServingTables.Count == 0)
        {
            Init();
        }
        var table = GetServingTableRight();
        var guest = Create(table);
        table.SetGuest(guest);
        guest.index = indexRight++;
        guestsRight.Add(guest.GetObjId(), guest);
        return guest;
    }
    public Net_Guest Create(Net_ServingTable table)
    {
        // The guest prefab is placed at the table's gusetPos.
        Net_Guest guest = Singleton<ProResourcesManager>.Instance.Create("Prefabs/TwoGame/NPC/Guest", table.gusetPos.position, Quaternion.identity, false).GetComponent<Net_Guest>();
        if (ty.tyConfig.isRoomOwer() == true)
        {
            StartCoroutine(Send(guest, table));
        }
        return guest;
    }
    public IEnumerator Send(Net_Guest guest, Net_ServingTable table)
    {
        while (guest.syncobj.m_objectId == 0)
        {
            yield return 1;
        }
        msgServerNPC_Guest_Create.getMe().Send(guest.syncobj.m_objectId, table.syncobj.m_objectId);
    }

    #endregion

    /// <summary>
    /// 把客人从列表里移除，需要一个客人 ID
    /// </summary>
    public void RemoveGuest(int id)
    {
        // Both sides are checked, and the entity is removed for each side that held the id.
        if (guestsLeft.ContainsKey(id))
        {
            guestsLeft.Remove(id);
            Singleton<EntityManager>.Instance.RemoveEntity(id);
        }
        if (guestsRight.ContainsKey(id))
        {
            guestsRight.Remove(id);
            Singleton<EntityManager>.Instance.RemoveEntity(id);
        }
    }
    
    /// <summary>
    /// 客人流程 - 刷新
    /// </summary>
    void Update()
    {
        SpawnLogicLeft();
        SpawnLogicRight();
    }
    /// <summary>
    /// 客人流程 - 生成逻辑
    /// </summary>
    void SpawnLogicLeft()
    {
        if (CommonFightManager.Instance.FightState != FightState.Fighting)
        {
            return;
        }
        if (ty.tyConfig.isRoomOwer() == false)
        {
            return;
        }
        if (!StartSpawn)
        {
            return;
        }

        // Intervals: first guest after 1 s, then 3 s each until indexLeft reaches the table count,
        // then 0.5 s; with 3 tables that gives 1 s, 3 s, 3 s, then 0.5 s refills.
        if (guestsLeft.Count < leftServingTables.Count)
        {
            spawntimeLeft += Time.deltaTime;
            if (indexLeft < 1)
            {
                if (spawntimeLeft > 1f)
                {
                    spawntimeLeft = 0f;
                    CreateLeft();
                }
            }
            else if (indexLeft < leftServingTables.Count)
            {
                if (spawntimeLeft > 3f)
                {
                    spawntimeLeft = 0f;
                    CreateLeft();
                }
            }
            else
            {
                if (spawntimeLeft > 0.5f)
                {
                    spawntimeLeft = 0f;
                    CreateLeft();
                }
            }
            
        }
    }

    /// <summary>
    /// Same rules as SpawnLogicLeft, using the right side's tables, guests, counter and timer.
    /// </summary>
    void SpawnLogicRight()
    {
        if (CommonFightManager.Instance.FightState != FightState.Fighting)
        {
            return;
        }
        if (ty.tyConfig.isRoomOwer() == false)
        {
            return;
        }
        if (!StartSpawn)
        {
            return;
        }

        if (guestsRight.Count < rightServingTables.Count)
        {
            spawntimeRight += Time.deltaTime;
            if (indexRight < 1)
            {
                if (spawntimeRight > 1f)
                {
                    spawntimeRight = 0f;
                    CreateRight();
                }
            }
            else if (indexRight < rightServingTables.Count)
            {
                if (spawntimeRight > 3f)
                {
                    spawntimeRight = 0f;
                    CreateRight();
                }
            }
            else
            {
                if (spawntimeRight > 0.5f)
                {
                    spawntimeRight = 0f;
                    CreateRight();
                }
            }
            
        }
    }

    /// <summary>
    /// 找到一个可用的服务台
    /// </summary>
    Net_ServingTable GetServingTableLeft()
    {
        if (leftServingTables.Count == 0)
        {
            Debug.LogError("服务台窗口一个都没有！");
            return null;
        }
        // Returns the first table whose CurGuest is null, so free tables fill in list order.
        for (int i = 0; i < leftServingTables.Count; i++)
        {
            if (leftServingTables[i].CurGuest == null)
            {
                return leftServingTables[i];
            }
        }
        Debug.LogError("请等待！暂时没有空闲的服务窗口！");
        return null;
    }
    Net_ServingTable GetServingTableRight()
    {
        if (rightServingTables.Count == 0)
        {
            Debug.LogError("服务台窗口一个都没有！");
            return null;
        }
        for (int i = 0; i < rightServingTables.Count; i++)
        {
            if (rightServingTables[i].CurGuest == null)
            {
                return rightServingTables[i];
            }
        }
        Debug.LogError("请等待！暂时没有空闲的服务窗口！");
        return null;
    }
}

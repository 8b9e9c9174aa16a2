/*
 * Spawns guests at free serving tables and keeps them in a dictionary keyed by entity id. Update
 * drives SpawnLogic once StartSpawn is set; Create picks the first table with no current guest,
 * places the guest prefab at that table's guest position and registers it, and RemoveGuest
 * unregisters it and removes its entity.
 */
using DG.Tweening;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GuestManager : Singleton<GuestManager>
{
    public Dictionary<int, Guest> guests = new Dictionary<int, Guest>();
    public List<ServingTable> servingTables = new List<ServingTable>();

    /// <summary>
    /// Counts guests created so far; SpawnLogic uses it to pace spawns.
    /// </summary>
    public int index = 0;
    public bool StartSpawn = false;
    private float spawntime = 0;
    public void Init()
    {
        servingTables = FindObjectsOfType<ServingTable>().ToList();
    }

    public Guest Create()
    {
        // The scene is searched for ServingTable objects the first time a guest is needed while
        // the list is empty.
        if (servingTables.Count == 0)
        {
            Init();
        }
        var st = GetServingTable();
        if (st == null) return null;
        Guest guest = ProResourcesManager.Instance.
            Create("Prefabs/OneGame/NPC/Guest", st.gusetPos.position, Quaternion.identity, false).GetComponent<Guest>();
        st.SetGuest(guest);
        guest.index = index++;
        guests.Add(guest.GetObjId(), guest);
        return guest;
    }
    /// <summary>
    /// 移除顾客
    /// </summary>
    /// <param name="id"></param>
    public void RemoveGuest(int id)
    {

        if (guests.ContainsKey(id))
        {
            guests.Remove(id);
            EntityManager.Instance.RemoveEntity(id);
        }
    }

    /// <summary>
    /// 处理客人生成逻辑
    /// </summary>
    private void Update()
    {
        SpawnLogic();
    }

    private void SpawnLogic()
    {
        if (!StartSpawn) return;

        // While fewer than three guests exist the timer runs: the first guest comes after more
        // than 1 s, the second and third after more than 3 s each, and later ones after more than
        // 0.5 s. The timer resets even when Create finds no free table.
        if (guests.Count < 3)
        {
            spawntime += Time.deltaTime;
            if (index < 1)
            {
                if (spawntime > 1)
                {
                    spawntime = 0;
                    Create();
                }
            }
            else if (index < 3)
            {
                if (spawntime > 3)
                {
                    spawntime = 0;
                    Create();
                }
            }
            else
            {
                if (spawntime > 0.5f)
                {
                    spawntime = 0;
                    Create();
                }
            }

        }
    }


    /// <summary>
    /// 获取一个当前空闲的服务台,如果没有服务台，返回null
    /// </summary>
    /// <returns></returns>
    private ServingTable GetServingTable()
    {
        if (servingTables.Count == 0)
        {
            Debug.LogError("服务台窗口一个都没有！");
            return null;
        }
        for (int i = 0; i < servingTables.Count; i++)
        {
            if (servingTables[i].CurGuest == null)
            {
                return servingTables[i];
            }
        }
        Debug.LogError("请等待！暂时没有空闲的服务窗口！");
        return null;
    }
}

/*
 * Spawns the player prefab at the position of the first object found with the spawn-point tag,
 * with no rotation, and returns its PlayerEntity component.
 */
using UnityEngine;

/// <summary>
/// 在单机出生点（Tag_PlayerSpawnPoint）生成玩家
/// </summary>
public class PlayerEntityManager : Singleton<PlayerEntityManager>
{
    public PlayerEntity CreatePlayerEntity()
    {
        var tr = GameObject.FindGameObjectWithTag(ProConst.Tag_PlayerSpawnPoint);
        return Singleton<ProResourcesManager>.Instance.Create(ProConst.Prefab_PlayerEntity, tr.transform.position, Quaternion.identity).GetComponent<PlayerEntity>();
    }
}

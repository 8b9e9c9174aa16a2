/*
 * Marks this entity as an explain table once base initialization has run.
 */
using UnityEngine;

public class ExplainTable : BaseEntity
{
    public override void InitEntity()
    {
        base.InitEntity();
        _EntityType = EntityType.ExplainTable;
    }
}

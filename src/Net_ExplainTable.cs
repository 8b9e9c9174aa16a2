/// <summary>
/// Marks its entity as an explanation table by setting the entity type after base initialization.
/// </summary>
public class Net_ExplainTable : BaseEntity
{
    public override void InitEntity()
    {
        base.InitEntity();
        _EntityType = EntityType.Net_ExplainTable;
    }
}

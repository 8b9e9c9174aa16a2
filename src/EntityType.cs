/// <summary>
/// 实体类型
/// </summary>
public enum EntityType
{
    /// <summary>
    /// Values count up from 0 in declaration order, so inserting a member renumbers every member
    /// after it.
    /// </summary>
    Bubble,
    ExplainTable,
    FoodMaterial,
    FoodMaterialTable,
    FryPlate,
    Guest,
    MakeTable,
    ResultFood,
    ServingTable,
    Table,
    Westbin,
    Net_ExplainTable,
    Net_FoodMaterialTable,
    Net_FryPlate,
    Net_Guest,
    Net_PlayerEntity,
    Net_ResultFood,
    Net_ServingTable,
    Net_Table,
    Net_Westbin,
}

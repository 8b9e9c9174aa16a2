/// <summary>
/// 地图格子类型
/// </summary>
public enum TILEDMAP_TYPE
{
}

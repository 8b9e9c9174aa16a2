/// <summary>
/// 配置表基类，子类给出表文件名
/// </summary>
public abstract class GameConfigDataBase
{
    protected abstract string getFilePath();
}

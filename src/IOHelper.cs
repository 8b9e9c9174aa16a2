using System.IO;

/// <summary>
/// 文件读取
/// </summary>
public class IOHelper
{
    /// <summary>
    /// 读出整个文件的文本
    /// </summary>
    public static string LoadJson(string path)
    {
        return File.ReadAllText(path);
    }
}

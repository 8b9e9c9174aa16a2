using System;

/// <summary>
/// 面板上只读显示的字段
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class ReadOnlyAttribute : Attribute
{
}

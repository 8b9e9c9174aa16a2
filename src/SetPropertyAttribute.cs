using System;

/// <summary>
/// 面板上改这个字段时走同名属性的 set
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class SetPropertyAttribute : Attribute
{
    public SetPropertyAttribute(string name)
    {
    }
}

// Stand-in for the xLua runtime (configuration attributes): written from the callers in src/.
using System;

namespace XLua
{
    // marks a class whose methods carry hotfix bridge fields (__HotfixN_Name) that xlua.hotfix fills
    [AttributeUsage(AttributeTargets.All)]
    public class HotfixAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.All)]
    public class LuaCallCSharpAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.All)]
    public class BlackListAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.All)]
    public class DoNotGenAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.All)]
    public class ReflectionUseAttribute : Attribute
    {
    }
}

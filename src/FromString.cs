/// <summary>
/// A method-only attribute whose constructor passes the new instance to an XLua hotfix delegate
/// when one is set.
/// </summary>
[System.AttributeUsage(System.AttributeTargets.Method)]
public class FromString : System.Attribute
{
    public FromString()
    {
        // Reading the static field into a local once means the null check and the call use the
        // same delegate.
        XLua.DelegateBridge __Hotfix_method = _c__Hotfix0_ctor;
        if (__Hotfix_method != null)
        {
            __Hotfix_method.__Gen_Delegate_Imp101(this);
        }
    }

    /// <summary>
    /// While this stays null, constructing the attribute does nothing beyond the base constructor.
    /// </summary>
    private static XLua.DelegateBridge _c__Hotfix0_ctor = null;
}

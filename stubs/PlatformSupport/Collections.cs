// Stand-in for PlatformSupport.Collections (a collections back-port that src names only in XLua DelegateBridge's typeof list): plain declaration.
namespace PlatformSupport.Collections.Specialized
{
    public delegate void NotifyCollectionChangedEventHandler(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e);
}

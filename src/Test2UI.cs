/// <summary>
/// UI window that initializes from its transform data without binding, then prints integer items
/// from the root data and from two named sub-windows; its other lifecycle overrides defer to the
/// base class.
/// </summary>
public class Test2UI : UIBase {
    public override void Init(UITransformData inData){//생성자
        base.Init(inData,false);
        data.isNeedBinding = false;
        InitFromData();
        print(data.GetItempInt("abc"));
        print(data.GetWindowData("window1").GetItempInt("xxx"));
        print(data.GetWindowData("window2").GetItempInt("xxx"));

    }
    public override void FirstShow()//只执行一次
    {
        base.FirstShow();
    }
    public override void Show()//每次打开都执行
    {
        base.Show();
    }
    public override void Close()//每次关闭都执行
    {
        base.Close();
    }
    public override void Dispose()//每次关闭都执行
    {
        print("Dispose Test2UI");
        base.Dispose();

    }
}

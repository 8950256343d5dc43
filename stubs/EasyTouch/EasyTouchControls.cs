// Stand-in for EasyTouch Controls (global ETCInput, ETCAxis, ETCJoystick, ETCTouchPad, ETCButton): controls whose input the host or a test feeds; written from the callers in src/.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>One axis of a control: its value after dead zone and inversion, and the transform it moves directly.</summary>
[Serializable]
public class ETCAxis
{
    public enum DirectAction { Rotate, RotateLocal, Translate, TranslateLocal, Scale }
    public enum AxisInfluenced { X, Y, Z }

    public string name;
    public bool enable = true;
    public bool invertedAxis;
    public float deadValue = 0.1f;
    public float speed = 15f;
    /// <summary>
    /// gravity and isEnertia are never read in this stub, so axisValue follows the input at once
    /// and drops to zero on release, whereas ETC can use inertia to let the value ease off.
    /// </summary>
    public float gravity;
    public bool isEnertia;
    public Transform directTransform;
    public DirectAction directAction = DirectAction.Rotate;
    public AxisInfluenced axisInfluenced = AxisInfluenced.X;
    public bool isAstrictMaxAndMinValue;
    public float maxValue;
    public float minValue;
    public Vector3 basePos;
    public string unityAxis;
    public float axisValue;

    public ETCAxis(string axisName)
    {
        name = axisName;
    }

    internal void SetValue(float raw)
    {
        float v = invertedAxis ? -raw : raw;
        axisValue = enable && Mathf.Abs(v) >= deadValue ? v : 0f;
    }

    /// <summary>Moves directTransform by value * speed * dt along or around the influenced axis.</summary>
    internal void DoDirectAction(float dt)
    {
        if (!enable || directTransform == null || axisValue == 0f) return;
        Vector3 axis = axisInfluenced == AxisInfluenced.X ? new Vector3(1, 0, 0) : axisInfluenced == AxisInfluenced.Y ? new Vector3(0, 1, 0) : new Vector3(0, 0, 1);
        Vector3 amount = axis * (axisValue * speed * dt);
        switch (directAction)
        {
            case DirectAction.Rotate: directTransform.Rotate(amount, Space.World); break;
            case DirectAction.RotateLocal: directTransform.Rotate(amount, Space.Self); break;
            case DirectAction.Translate: directTransform.Translate(amount, Space.World); break;
            case DirectAction.TranslateLocal: directTransform.Translate(amount, Space.Self); break;
            case DirectAction.Scale: directTransform.localScale += amount; break;
        }
        if (isAstrictMaxAndMinValue && (directAction == DirectAction.Translate || directAction == DirectAction.TranslateLocal))
        {
            var p = directTransform.localPosition;
            if (axisInfluenced == AxisInfluenced.X) p.x = Mathf.Clamp(p.x, minValue, maxValue);
            else if (axisInfluenced == AxisInfluenced.Y) p.y = Mathf.Clamp(p.y, minValue, maxValue);
            else p.z = Mathf.Clamp(p.z, minValue, maxValue);
            directTransform.localPosition = p;
        }
    }
}

/// <summary>A control found by its object's name through ETCInput.</summary>
public abstract class ETCBase : MonoBehaviour
{
    public bool activated = true;
    public bool visible = true;
    public bool useFixedUpdate;
    public bool enableKeySimulation;

    protected virtual void Awake()
    {
        ETCInput.Register(this);
    }

    protected virtual void OnDestroy()
    {
        ETCInput.Unregister(this);
    }
}

/// <summary>A two-axis control (joystick or touch pad): Move feeds a position (-1..1 each way), Release lets go.</summary>
public abstract class ETCAxisControl : ETCBase
{
    [Serializable] public class OnMoveStartHandler : UnityEvent { }
    [Serializable] public class OnMoveHandler : UnityEvent<Vector2> { }
    [Serializable] public class OnMoveEndHandler : UnityEvent { }

    public ETCAxis axisX = new ETCAxis("Horizontal");
    public ETCAxis axisY = new ETCAxis("Vertical");
    public OnMoveStartHandler onMoveStart = new OnMoveStartHandler();
    public OnMoveHandler onMove = new OnMoveHandler();
    public OnMoveEndHandler onMoveEnd = new OnMoveEndHandler();

    /// <summary>
    /// input is set only by Move and cleared only by Release; unlike ETC's joystick and touch pad,
    /// which read the screen touches themselves, the controls in this stub react to no real touch.
    /// </summary>
    Vector2? input;
    bool moving;

    /// <summary>A finger holds the control at this position (-1..1 each way), as a touch does.</summary>
    public void Move(Vector2 position)
    {
        input = position;
    }

    /// <summary>The finger lets go.</summary>
    public void Release()
    {
        input = null;
    }

    void Update()
    {
        if (!useFixedUpdate) Step(Time.deltaTime);
    }

    void FixedUpdate()
    {
        if (useFixedUpdate) Step(Time.fixedDeltaTime);
    }

    void Step(float dt)
    {
        if (input.HasValue && activated)
        {
            axisX.SetValue(input.Value.x);
            axisY.SetValue(input.Value.y);
            if (!moving)
            {
                moving = true;
                onMoveStart.Invoke();
            }
            if (axisX.axisValue != 0f || axisY.axisValue != 0f)
            {
                onMove.Invoke(new Vector2(axisX.axisValue, axisY.axisValue));
                axisX.DoDirectAction(dt);
                axisY.DoDirectAction(dt);
            }
        }
        else if (moving)
        {
            moving = false;
            axisX.axisValue = 0f;
            axisY.axisValue = 0f;
            onMoveEnd.Invoke();
        }
    }
}

public class ETCJoystick : ETCAxisControl
{
    public enum JoystickType { Dynamic, Static }
    /// <summary>
    /// ETC's joystick area also offers Right, Top, Bottom and corner choices, and its RadiusBase
    /// also has Height and UserDefined; the stub keeps only the values named here and never reads
    /// joystickType, joystickArea, radiusBase or allowJoystickOverTouchPad.
    /// </summary>
    public enum JoystickArea { UserDefined, FullScreen, Left}
    public enum RadiusBase { Width}

    public JoystickType joystickType = JoystickType.Static;
    public JoystickArea joystickArea = JoystickArea.FullScreen;
    public RadiusBase radiusBase = RadiusBase.Width;
    public bool allowJoystickOverTouchPad;
}

public class ETCTouchPad : ETCAxisControl
{
    public bool isDPI;
    public bool isSwipeIn;
    public bool isSwipeOut;
}

/// <summary>A button: Press raises onDown, onPressed each frame while held, Release raises onUp.</summary>
public class ETCButton : ETCBase
{
    [Serializable] public class OnDownHandler : UnityEvent { }
    [Serializable] public class OnPressedHandler : UnityEvent { }
    [Serializable] public class OnUPHandler : UnityEvent { }

    public OnDownHandler onDown = new OnDownHandler();
    public OnPressedHandler onPressed = new OnPressedHandler();
    public OnUPHandler onUp = new OnUPHandler();

    bool held;

    public void Press()
    {
        if (!activated) return;
        held = true;
        onDown.Invoke();
    }

    public void Release()
    {
        if (!held) return;
        held = false;
        onUp.Invoke();
    }

    void Update()
    {
        if (held && activated) onPressed.Invoke();
    }
}

/// <summary>The registry of live controls, looked up by their object's name.</summary>
public static class ETCInput
{
    static readonly List<ETCBase> controls = new List<ETCBase>();

    internal static void Register(ETCBase control)
    {
        if (!controls.Contains(control)) controls.Add(control);
    }

    internal static void Unregister(ETCBase control)
    {
        controls.Remove(control);
    }

    static T Find<T>(string ctrlName) where T : ETCBase
    {
        controls.RemoveAll(c => c == null);
        foreach (var c in controls)
        {
            if (c is T t && c.gameObject.name == ctrlName) return t;
        }
        return null;
    }

    public static ETCJoystick GetControlJoystick(string ctrlName) => Find<ETCJoystick>(ctrlName);

    public static ETCTouchPad GetControlTouchPad(string ctrlName) => Find<ETCTouchPad>(ctrlName);

    public static ETCButton GetControlButton(string ctrlName) => Find<ETCButton>(ctrlName);

    /// <summary>Sets the direct transform of every axis with this name.</summary>
    public static void SetAxisDirecTransform(string axisName, Transform tr)
    {
        controls.RemoveAll(c => c == null);
        foreach (var c in controls)
        {
            if (c is ETCAxisControl a)
            {
                if (a.axisX.name == axisName) a.axisX.directTransform = tr;
                if (a.axisY.name == axisName) a.axisY.directTransform = tr;
            }
        }
    }
}

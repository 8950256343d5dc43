/*
 * Lets the user edit the physics of a ball and a table, then applies all the edits at once when
 * the quit button is pressed. InitUI wires the buttons, fills the button groups and copies the
 * current friction, bounciness, combine modes, mass, drag, angular drag and interpolation from the
 * two PhysicMaterials and the ball's Rigidbody into fields and input texts. The combine-mode and
 * interpolation buttons only change pending fields and recolor their group. OnQuitBtnClick parses
 * the texts, writes them and the pending modes back, sends UIEventID.UpdatePhysics and hides the
 * panel. InitUI must run before any click, because it fills the button lists and BallRig.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using XLua;

[Hotfix]
public class PhysicsEditPanel : UIPanel
{
    /// <summary>
    /// Set in InitUI, so it refers to the most recently initialized panel.
    /// </summary>
    public static PhysicsEditPanel Instance;
    /// <summary>
    /// Read in InitUI and overwritten in OnQuitBtnClick; the edit changes this material object, so
    /// every collider sharing it sees the new values.
    /// </summary>
    public PhysicMaterial BallMaterial;
    public PhysicMaterial TableMaterial;
    /// <summary>
    /// Source of BallRig, looked up with GetComponent in InitUI.
    /// </summary>
    public GameObject BallObj;
    public GameObject TableObj;
    /// <summary>
    /// Reassigned in InitUI from BallObj, replacing any reference set in the inspector.
    /// </summary>
    public Rigidbody BallRig;
    /// <summary>
    /// Pending combine modes: copied from the materials in InitUI, changed by the buttons and
    /// written back only in OnQuitBtnClick.
    /// </summary>
    private PhysicMaterialCombine BallBounceState;
    private PhysicMaterialCombine BallFrictionState;
    private PhysicMaterialCombine TableBounceState;
    private PhysicMaterialCombine TableFrictionState;
    /// <summary>
    /// Pending interpolation mode, applied to BallRig only on quit.
    /// </summary>
    private RigidbodyInterpolation BallInterpolate;

    /// <summary>
    /// Each group is ordered so that a button's index equals the int value of the enum mode it
    /// stands for, letting the Set*State methods cast the state to int to pick the button to
    /// highlight.
    /// </summary>
    private List<Button> BallMoCaLiList = new List<Button>();
    private List<Button> BallTanLiList = new List<Button>();
    private List<Button> BallMoveList = new List<Button>();
    private List<Button> TableMoCaLiList = new List<Button>();
    private List<Button> TableTanLiList = new List<Button>();

    #region ctor and luaapi
    public PhysicsEditPanel()
    {

    }
    /// <summary>
    /// Key passed to UIMgr.HideUI to close this panel.
    /// </summary>
    public const string NAME = "PhysicsEditPanel";
    [SerializeField]
    public InputField BallDongMoCaInputField;
    [SerializeField]
    public InputField BallJingMoCaInputField;
    [SerializeField]
    public InputField BallTanLiInputField;
    [SerializeField]
    public Button BallMoCaPingJunBtn;
    [SerializeField]
    public Button BallMoCaZuiXiaoBtn;
    [SerializeField]
    public Button BallMoCaZuiDaBtn;
    [SerializeField]
    public Button BallMoCaChengJiBtn;
    [SerializeField]
    public Button BallTanLiPingJunBtn;
    [SerializeField]
    public Button BallTanLiZuiXiaoBtn;
    [SerializeField]
    public Button BallTanLiZuiDaBtn;
    [SerializeField]
    public Button BallTanLiChengJiBtn;
    [SerializeField]
    public InputField BallZhiLiangCaInputField;
    [SerializeField]
    public InputField BallZhuLiCaInputField;
    [SerializeField]
    public InputField BallXuanZhuanZhuLiInputField;
    [SerializeField]
    public Button BallBuChaZhiBtn;
    [SerializeField]
    public Button BallShangYiZhenBtn;
    [SerializeField]
    public Button BallXiaYiZhenBtn;


    [SerializeField]
    public InputField TableDongMoCaInputField;
    [SerializeField]
    public InputField TableJingMoCaInputField;
    [SerializeField]
    public InputField TableTanLiInputField;
    [SerializeField]
    public Button TableMoCaPingJunBtn;
    [SerializeField]
    public Button TableMoCaZuiXiaoBtn;
    [SerializeField]
    public Button TableMoCaZuiDaBtn;
    [SerializeField]
    public Button TableMoCaChengJiBtn;
    [SerializeField]
    public Button TableTanLiPingJunBtn;
    [SerializeField]
    public Button TableTanLiZuiXiaoBtn;
    [SerializeField]
    public Button TableTanLiZuiDaBtn;
    [SerializeField]
    public Button TableTanLiChengJiBtn;


    [SerializeField]
    public Button QuitBtn;
    #endregion

    #region Protected

    /// <summary>
    /// Wires every button, builds the highlight groups and loads the current physics values into
    /// the pending fields and input texts.
    /// </summary>
    protected override void InitUI(IUIData uiData = null)
    {
        // A missing uiData, or one of another type, gives a fresh default data object.
        mData = uiData as PhysicsEditPanelData;
        if (mData == null)
        {
            mData = new PhysicsEditPanelData();
        }
        Instance = this;
        BallMoCaPingJunBtn.onClick.AddListener(OnBallMoCaPingJunBtnClick);
        BallMoCaZuiXiaoBtn.onClick.AddListener(OnBallMoCaZuiXiaoBtnClick);
        BallMoCaZuiDaBtn.onClick.AddListener(OnBallMoCaZuiDaBtnClick);
        BallMoCaChengJiBtn.onClick.AddListener(OnBallMoCaChengJiBtnClick);
        BallTanLiPingJunBtn.onClick.AddListener(OnBallTanLiPingJunBtnClick);
        BallTanLiZuiXiaoBtn.onClick.AddListener(OnBallTanLiZuiXiaoBtnClick);
        BallTanLiZuiDaBtn.onClick.AddListener(OnBallTanLiZuiDaBtnClick);
        BallTanLiChengJiBtn.onClick.AddListener(OnBallTanLiChengJiBtnClick);
        BallBuChaZhiBtn.onClick.AddListener(OnBallBuChaZhiBtnClick);
        BallShangYiZhenBtn.onClick.AddListener(OnBallShangYiZhenBtnClick);
        BallXiaYiZhenBtn.onClick.AddListener(OnBallXiaYiZhenBtnClick);


        TableMoCaPingJunBtn.onClick.AddListener(OnTableMoCaPingJunBtnClick);
        TableMoCaZuiXiaoBtn.onClick.AddListener(OnTableMoCaZuiXiaoBtnClick);
        TableMoCaZuiDaBtn.onClick.AddListener(OnTableMoCaZuiDaBtnClick);
        TableMoCaChengJiBtn.onClick.AddListener(OnTableMoCaChengJiBtnClick);
        TableTanLiPingJunBtn.onClick.AddListener(OnTableTanLiPingJunBtnClick);
        TableTanLiZuiXiaoBtn.onClick.AddListener(OnTableTanLiZuiXiaoBtnClick);
        TableTanLiZuiDaBtn.onClick.AddListener(OnTableTanLiZuiDaBtnClick);
        TableTanLiChengJiBtn.onClick.AddListener(OnTableTanLiChengJiBtnClick);

        QuitBtn.onClick.AddListener(OnQuitBtnClick);
        // Indices 0 to 3 hold PingJun, ZuiDa, ZuiXiao and ChengJi, whose handlers set Average,
        // Multiply, Minimum and Maximum, which are PhysicMaterialCombine values 0, 1, 2 and 3.
        BallMoCaLiList.Add(BallMoCaPingJunBtn);
        BallMoCaLiList.Add(BallMoCaZuiDaBtn);
        BallMoCaLiList.Add(BallMoCaZuiXiaoBtn);
        BallMoCaLiList.Add(BallMoCaChengJiBtn);

        TableMoCaLiList.Add(TableMoCaPingJunBtn);
        TableMoCaLiList.Add(TableMoCaZuiDaBtn);
        TableMoCaLiList.Add(TableMoCaZuiXiaoBtn);
        TableMoCaLiList.Add(TableMoCaChengJiBtn);

        BallTanLiList.Add(BallTanLiPingJunBtn);
        BallTanLiList.Add(BallTanLiZuiDaBtn);
        BallTanLiList.Add(BallTanLiZuiXiaoBtn);
        BallTanLiList.Add(BallTanLiChengJiBtn);

        TableTanLiList.Add(TableTanLiPingJunBtn);
        TableTanLiList.Add(TableTanLiZuiDaBtn);
        TableTanLiList.Add(TableTanLiZuiXiaoBtn);
        TableTanLiList.Add(TableTanLiChengJiBtn);



        // Index order None, Interpolate, Extrapolate matches RigidbodyInterpolation values 0, 1,
        // 2.
        BallMoveList.Add(BallBuChaZhiBtn);
        BallMoveList.Add(BallShangYiZhenBtn);
        BallMoveList.Add(BallXiaYiZhenBtn);




        // Must come before reading the interpolation below; if BallObj has no Rigidbody, BallRig
        // is null and the later BallRig accesses throw.
        BallRig = BallObj.GetComponent<Rigidbody>();
        BallBounceState = BallMaterial.bounceCombine;
        BallFrictionState = BallMaterial.frictionCombine;
        TableBounceState = TableMaterial.bounceCombine;
        TableFrictionState = TableMaterial.frictionCombine;
        BallInterpolate = BallRig.interpolation;
        // ToString uses the current culture, as float.Parse does in OnQuitBtnClick, so the text
        // parses back to the same value.
        BallDongMoCaInputField.text = BallMaterial.dynamicFriction.ToString();
        BallJingMoCaInputField.text = BallMaterial.staticFriction.ToString();
        BallTanLiInputField.text = BallMaterial.bounciness.ToString();

        TableDongMoCaInputField.text = TableMaterial.dynamicFriction.ToString();
        TableJingMoCaInputField.text = TableMaterial.staticFriction.ToString();
        TableTanLiInputField.text = TableMaterial.bounciness.ToString();

        BallZhiLiangCaInputField.text = BallRig.mass.ToString();
        BallZhuLiCaInputField.text = BallRig.drag.ToString();
        BallXuanZhuanZhuLiInputField.text = BallRig.angularDrag.ToString();


    }

    protected override void RegisterUIEvent()
    {
    }

    protected override void OnUpdate()
    {
    }
    #endregion
    #region Event Handle
    /// <summary>
    /// Each combine-mode handler only records the mode and recolors its group; the material is not
    /// touched until quit.
    /// </summary>
    private void OnBallMoCaPingJunBtnClick()
    {
        BallFrictionState = PhysicMaterialCombine.Average;
        SetMoCaLiState(true);
    }

    private void OnBallMoCaZuiXiaoBtnClick()
    {
        BallFrictionState = PhysicMaterialCombine.Minimum;
        SetMoCaLiState(true);
    }

    private void OnBallMoCaZuiDaBtnClick()
    {
        BallFrictionState = PhysicMaterialCombine.Multiply;
        SetMoCaLiState(true);
    }

    private void OnBallMoCaChengJiBtnClick()
    {
        BallFrictionState = PhysicMaterialCombine.Maximum;
        SetMoCaLiState(true);
    }

    private void OnBallTanLiPingJunBtnClick()
    {
        BallBounceState = PhysicMaterialCombine.Average;
        SetTanLiState(true);
    }

    private void OnBallTanLiZuiXiaoBtnClick()
    {
        BallBounceState = PhysicMaterialCombine.Minimum;
        SetTanLiState(true);
    }

    private void OnBallTanLiZuiDaBtnClick()
    {
        BallBounceState = PhysicMaterialCombine.Multiply;
        SetTanLiState(true);
    }

    private void OnBallTanLiChengJiBtnClick()
    {
        BallBounceState = PhysicMaterialCombine.Maximum;
        SetTanLiState(true);
    }

    /// <summary>
    /// Interpolation handlers record the mode for BallRig and recolor the three buttons; the
    /// rigidbody keeps its old mode until quit.
    /// </summary>
    private void OnBallBuChaZhiBtnClick()
    {
        BallInterpolate = RigidbodyInterpolation.None;
        SetMoveState();
    }

    private void OnBallShangYiZhenBtnClick()
    {
        BallInterpolate = RigidbodyInterpolation.Interpolate;
        SetMoveState();
    }

    private void OnBallXiaYiZhenBtnClick()
    {
        BallInterpolate = RigidbodyInterpolation.Extrapolate;
        SetMoveState();
    }

    private void OnTableMoCaPingJunBtnClick()
    {
        TableFrictionState = PhysicMaterialCombine.Average;
        SetMoCaLiState(false);
    }

    private void OnTableMoCaZuiXiaoBtnClick()
    {
        TableFrictionState = PhysicMaterialCombine.Minimum;
        SetMoCaLiState(false);
    }

    private void OnTableMoCaZuiDaBtnClick()
    {
        TableFrictionState = PhysicMaterialCombine.Multiply;
        SetMoCaLiState(false);
    }

    private void OnTableMoCaChengJiBtnClick()
    {
        TableFrictionState = PhysicMaterialCombine.Maximum;
        SetMoCaLiState(false);
    }

    private void OnTableTanLiPingJunBtnClick()
    {
        TableBounceState = PhysicMaterialCombine.Average;
        SetTanLiState(false);
    }

    private void OnTableTanLiZuiXiaoBtnClick()
    {
        TableBounceState = PhysicMaterialCombine.Minimum;
        SetTanLiState(false);
    }

    private void OnTableTanLiZuiDaBtnClick()
    {
        TableBounceState = PhysicMaterialCombine.Multiply;
        SetTanLiState(false);
    }

    private void OnTableTanLiChengJiBtnClick()
    {
        TableBounceState = PhysicMaterialCombine.Maximum;
        SetTanLiState(false);
    }
    /// <summary>
    /// Commits every pending edit. Materials are written first, then the rigidbody, then listeners
    /// are notified.
    /// </summary>
    private void OnQuitBtnClick()
    {
        // float.Parse throws FormatException on empty or non-numeric text; a throw stops this
        // method, leaving earlier assignments applied and the panel still shown.
        BallMaterial.dynamicFriction = float.Parse(BallDongMoCaInputField.text.ToString());
        BallMaterial.staticFriction = float.Parse(BallJingMoCaInputField.text.ToString());
        BallMaterial.bounciness = float.Parse(BallTanLiInputField.text.ToString());
        BallMaterial.frictionCombine = BallFrictionState;
        BallMaterial.bounceCombine = BallBounceState;

        TableMaterial.dynamicFriction = float.Parse(TableDongMoCaInputField.text.ToString());
        TableMaterial.staticFriction = float.Parse(TableJingMoCaInputField.text.ToString());
        TableMaterial.bounciness = float.Parse(TableTanLiInputField.text.ToString());
        TableMaterial.frictionCombine = TableFrictionState;
        TableMaterial.bounceCombine = TableBounceState;

        BallRig.mass = float.Parse(BallZhiLiangCaInputField.text.ToString());
        BallRig.drag = float.Parse(BallZhuLiCaInputField.text.ToString());
        BallRig.angularDrag = float.Parse(BallXuanZhuanZhuLiInputField.text.ToString());
        BallRig.interpolation = BallInterpolate;
        // Sent only after all values are written, so listeners read the final settings; hiding the
        // panel comes last.
        MsgMgr.SendMessage(UIEventID.UpdatePhysics);
        UIMgr.HideUI(NAME);
    }

    /// <summary>
    /// Turns the button whose list index equals the pending friction mode's int value red and the
    /// rest white; isBall selects the ball or table group. Example: Minimum is 2, so the button at
    /// index 2, TableMoCaZuiXiaoBtn, turns red.
    /// </summary>
    private void SetMoCaLiState(bool isBall)
    {
        if (isBall)
        {
            for (int i = 0; i < BallMoCaLiList.Count; i++)
            {
                if ((int)BallFrictionState == i)
                {
                    BallMoCaLiList[i].image.color = UnityEngine.Color.red;
                }

                else
                {
                    BallMoCaLiList[i].image.color = UnityEngine.Color.white;
                }
            }
        }
        else
        {
            for (int i = 0; i < TableMoCaLiList.Count; i++)
            {
                if ((int)TableFrictionState == i)
                {
                    TableMoCaLiList[i].image.color = UnityEngine.Color.red;
                }

                else
                {
                    TableMoCaLiList[i].image.color = UnityEngine.Color.white;
                }
            }
        }
    }

    /// <summary>
    /// Same index-to-enum highlighting as SetMoCaLiState, using the pending bounce modes. Example:
    /// Maximum is 3, so index 3, the ChengJi button, turns red.
    /// </summary>
    private void SetTanLiState(bool isBall)
    {
        if (isBall)
        {
            for (int i = 0; i < BallTanLiList.Count; i++)
            {
                if ((int)BallBounceState == i)
                {
                    BallTanLiList[i].image.color = UnityEngine.Color.red;
                }

                else
                {
                    BallTanLiList[i].image.color = UnityEngine.Color.white;
                }
            }
        }
        else
        {
            for (int i = 0; i < TableTanLiList.Count; i++)
            {
                if ((int)TableBounceState == i)
                {
                    TableTanLiList[i].image.color = UnityEngine.Color.red;
                }

                else
                {
                    TableTanLiList[i].image.color = UnityEngine.Color.white;
                }
            }
        }
    }
    /// <summary>
    /// Highlights the interpolation button for BallInterpolate. Example: Extrapolate is 2, so
    /// BallXiaYiZhenBtn turns red.
    /// </summary>
    private void SetMoveState()
    {
        for (int i = 0; i < BallMoveList.Count; i++)
        {
            if (i == (int)BallInterpolate)
            {
                BallMoveList[i].image.color = UnityEngine.Color.red;
            }

            else
            {
                BallMoveList[i].image.color = UnityEngine.Color.white;
            }
        }
    }
    #endregion
    #region private
    /// <summary>
    /// Releases the serialized input fields and buttons; the materials, rigidbody and button lists
    /// keep their references.
    /// </summary>
    protected override void ClearUIComponents()
    {
        BallDongMoCaInputField = null;
        BallJingMoCaInputField = null;
        BallTanLiInputField = null;
        BallMoCaPingJunBtn = null;
        BallMoCaZuiXiaoBtn = null;
        BallMoCaZuiDaBtn = null;
        BallMoCaChengJiBtn = null;
        BallTanLiPingJunBtn = null;
        BallTanLiZuiXiaoBtn = null;
        BallTanLiZuiDaBtn = null;
        BallTanLiChengJiBtn = null;
        BallZhiLiangCaInputField = null;
        BallZhuLiCaInputField = null;
        BallXuanZhuanZhuLiInputField = null;
        BallBuChaZhiBtn = null;
        BallShangYiZhenBtn = null;
        BallXiaYiZhenBtn = null;


        TableDongMoCaInputField = null;
        TableJingMoCaInputField = null;
        TableTanLiInputField = null;
        TableMoCaPingJunBtn = null;
        TableMoCaZuiXiaoBtn = null;
        TableMoCaZuiDaBtn = null;
        TableMoCaChengJiBtn = null;
        TableTanLiPingJunBtn = null;
        TableTanLiZuiXiaoBtn = null;
        TableTanLiZuiDaBtn = null;
        TableTanLiChengJiBtn = null;

        QuitBtn = null;
    }

    #endregion
    /// <summary>
    /// Typed view of this panel's data.
    /// </summary>
    public PhysicsEditPanelData mData
    {
        get
        {
            // Lazily creates a default, so reads never return null.
            if(mPrivateData == null)
            {
                mPrivateData = new PhysicsEditPanelData();
            }
            return mPrivateData;
        }

        set
        {
            // Writes both the inherited mUIData and the private backing field.
            mUIData = value;
            mPrivateData = value;
        }
    }

    private PhysicsEditPanelData mPrivateData = null;



}

/*
 * Base behaviour for a billiard player ball. Awake caches the Rigidbody before subclasses run
 * their ChildAwake and ChildStart hooks. Shoot pushes the ball across the table using CurForce
 * times CurDir, with the vertical part ignored. It then tells the map manager a shot happened,
 * hides the gunsight and arrows, and clears the countdown.
 */
using DG.Tweening;
using UnityEngine;

public class BilliardPlayerBaseControl : MonoBehaviour
{
    /// <summary>
    /// Full-strength force; the subclass scales it by a 0 to 1 percentage to get CurForce.
    /// </summary>
    public const int Force = 6000;
    public int CurScore;
    public Vector3 CurDir;
    public float CurForce;
    public Billiard CurBilliard;
    public int CountDown = 30;
    public Rigidbody CurPlayerRig;

    private void Awake()
    {
        CurPlayerRig = GetComponent<Rigidbody>();
        ChildAwake();
    }

    private void Start()
    {
        ChildStart();
    }

    protected virtual void ChildAwake()
    {
    }
    protected virtual void ChildStart()
    {
    }

    public void Shoot()
    {
        CurPlayerRig.AddForce(new Vector3(CurForce * CurDir.x, 0,CurForce * CurDir.z));
        BilliardMapManager.Instance.ChangeShootState();
        BilliardMapManager.Instance.ShowOrHiddenGunsight(false);
        BilliardMapManager.Instance.Arrows.IsShowArrows(false);
        UIAdapter.GetUI<UI_CommonPlayingPanel>().ClearCounDown();
    }
    
    public void Init(OldMapData info)
    {
        // Reuses an existing Billiard so repeated Init calls don't add a second component.
        if (CurBilliard == null)
        {
            CurBilliard = gameObject.AddComponent<Billiard>();
        }
        CurBilliard.Init(info, true);
    }

    public void SetGunsightDir()
    {
        BilliardMapManager.Instance.ShowOrHiddenGunsight(true);
        BilliardMapManager.Instance.Gunsight.transform.position = transform.position;
        BilliardMapManager.Instance.Gunsight.transform.LookAt(transform.position + CurDir);
    }
}

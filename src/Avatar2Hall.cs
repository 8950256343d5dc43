/*
 * Lends the player's character to a loaded prefab for a guided animation, then hands it back.
 * Create places the prefab at the world origin and runs Init, which moves the character under
 * Model, picks an animator controller by gender and switches off root-level lights.
 * Avatar2HallStep1 returns the character to its saved parent and position and redirects the UI
 * camera into a new screen-sized RenderTexture shown on UI2. PlayComplete restores the camera
 * target saved in Step1, destroys that texture, turns the lights back on and destroys this object,
 * so Step1 must come first.
 */
using UnityEngine;
using UnityEngine.UI;

public class Avatar2Hall : MonoBehaviour
{
    private UI_IMFrameworkPanel imFW;
    private const string AnimResPath = "FX/Anim/";
    private Transform prevParent;
    private Vector3 prevPosition;
    /// <summary>
    /// Init fills this with every Light in the scene; only parentless ones are switched off, but
    /// PlayComplete activates all of them.
    /// </summary>
    private Light[] lights = new Light[] { };
    private Transform target;
    private static string PATH = "Prefab/Avatar/Avatar2Hall/Avatar2Hall_High";
    public RuntimeAnimatorController FemaleFlyController;
    public RuntimeAnimatorController MaleFlayController;

    [SerializeField] public Transform Model;
    [SerializeField] public RawImage UI2;
    private RenderTexture prevRT;

    private void Init(UI_IMFrameworkPanel _imFW)
    {
        imFW = _imFW;
        target = Avatar.AvCharacterCompany.Instance.MyCharacter.transform;
        target.Show();
        prevParent = target.parent;
        prevPosition = target.localPosition;

        target.SetParent(Model);
        target.localPosition = Vector3.zero;
        target.localScale = Vector3.one;
        target.localRotation = Quaternion.identity;
        // Hides the grandparent of the character's old position while it sits under Model; Step1
        // shows it again.
        prevParent.parent.Hide();
        if (target.GetChild(0) != null)
        {
            var gender = Avatar.AvCharacterCompany.Instance.MyCharacter.Gender;
            (target.GetChild(0).GetComponent<Animator>()).runtimeAnimatorController =
                gender == Avatar.AvatarGender.Male ? MaleFlayController : FemaleFlyController;
        }

        lights = GameObject.FindObjectsOfType<Light>();
        foreach (var light in lights)
        {
            if (light.transform.parent == null)
            {
                light.gameObject.SetActive(false);
            }
        }

    }
    public void Avatar2HallStep1()
    {
        target.SetParent(prevParent);
        target.localScale = Vector3.one;
        target.localRotation = Quaternion.identity;
        target.localPosition = prevPosition;
        prevParent.parent.Show();
        imFW.Avatar2Guide1();
        
        prevRT = UIAdapter.Camera.targetTexture;
        RenderTexture rt = new RenderTexture(Screen.width,Screen.height, 0);
        UIAdapter.Camera.targetTexture = rt;
        // Render draws a frame into rt at once, so UI2 has an image before the camera's next
        // regular update.
        UIAdapter.Camera.Render();
        RenderTexture.active = rt;
        UI2.texture = rt;
        Avatar.AvCharacterCompany.Instance.MyCharacter.PlayIdle();
    }
    public void PlayComplete()
    {
        imFW.Avatar2Guide2();
        var tt = UIAdapter.Camera.targetTexture;
        UIAdapter.Camera.targetTexture = prevRT;
        RenderTexture.active = null;
        Destroy(tt);
        foreach (var light in lights)
        {
            light.gameObject.SetActive(true);
        }

        Destroy(gameObject);
    }

    public static Avatar2Hall Create(UI_IMFrameworkPanel _imFW)
    {
        var go = ResLoader.LoadAndCreat(PATH).GetComponent<Avatar2Hall>();
        go.transform.position = Vector3.zero;
        go.Init(_imFW);
        return go;
    }
}

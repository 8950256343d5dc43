/*
 * Swaps materials on a character's skinned meshes to play two effects and can put the original
 * materials back. InitializeMeshData scans the children for a skeleton renderer, a face renderer
 * and other head renderers, saving each with its material array in an OriginMeshData; both effects
 * restore and rescan first so the saved arrays are originals. Outline appends one pulsing outline
 * material to the skeleton and face, while YellowToBlue replaces their materials with fixed
 * four-material sets, hides the other head renderers and scrolls texture offsets. Update drives
 * both animations, and OnDestroy restores everything and unloads unused assets.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AvatarRunningEffectControl : MonoBehaviour
{
    /// <summary>
    /// Holds the non-face head renderers; each scan appends to it and nothing clears it, so one
    /// renderer can appear more than once.
    /// </summary>
    private readonly List<OriginMeshData> _originMeshList = new List<OriginMeshData>();
    /// <summary>
    /// Replaced on every scan and null until the first one, which is why the restore methods use
    /// the null-conditional call.
    /// </summary>
    private OriginMeshData _skeletonData;
    private OriginMeshData _faceData;

    private Material _bodyWeapon6Mat;
    private Material _bodyWeapon8Mat;
    private Material _bodyWeapon10Mat;
    private Material _headWeapon9Mat;
    private Material _headWeapon4Mat;
    private Material _headWeapon7Mat;
    private Material _commonWeapon11Mat;
    private Material _outlineMat;
    private float _deltaTimeCount;
    private float _deltaTimeCount2;
    private float _clampY = 0.75f;
    private float _alphaProgress;
    private Color _originColor;
    private bool _activeDecrease = false;

    public void Outline()
    {
        // Restoring before the scan makes the saved arrays hold the originals, not an outline or
        // effect set added earlier.
        RestoreFromBlue();
        InitializeMeshData(transform);
        if (!_outlineMat)
        {
            _outlineMat = ResLoader.Load<Material>("FX/Game/Running/AB/fx_mat_AddFresnel_02_test_1");
        }

        AddMaterial(_skeletonData.Smr, _skeletonData.Materials.Length);
        AddMaterial(_faceData.Smr, _faceData.Materials.Length);
        _originColor = _outlineMat.GetColor("_Color");
    }

    /// <summary>
    /// Builds a new array one longer than srcLength, copying the first srcLength current materials
    /// and putting the outline last; with 3 originals the result has 4 entries and the outline sits
    /// at index 3.
    /// </summary>
    private void AddMaterial(SkinnedMeshRenderer smr, int srcLength)
    {
        var originMaterials = smr.materials;
        var length = srcLength + 1;
        var newMaterials = new Material[length];
        for (var i = 0; i < srcLength; i++)
        {
            newMaterials[i] = originMaterials[i];
        }

        newMaterials[srcLength] = _outlineMat;
        smr.materials = newMaterials;
    }

    public void RestoreFromLine()
    {
        _skeletonData?.Restore();
        _faceData?.Restore();
    }

    public void RestoreFromBlue()
    {
        _skeletonData?.Restore();
        _faceData?.Restore();
        foreach (var originMeshData in _originMeshList)
        {
            originMeshData?.Restore();
        }
    }

    public void YellowToBlue()
    {
        // Restores before the materials are saved, so a running outline slot is not saved as an
        // original.
        RestoreFromLine();
        InitializeMeshData(transform);

        // Resetting these restarts the offset scroll in Update from 0.75.
        _clampY = 0.75f;
        _deltaTimeCount = 0;
        if (!_bodyWeapon6Mat)
        {
            _bodyWeapon6Mat = ResLoader.Load<Material>("FX/Game/PublicNewGame/AB/fx_mat_weapon_d_1_6");
        }

        if (!_commonWeapon11Mat)
        {
            _commonWeapon11Mat = ResLoader.Load<Material>("FX/Game/PublicNewGame/AB/fx_mat_weapon_d_1_11_1");
        }

        if (!_bodyWeapon8Mat)
        {
            _bodyWeapon8Mat = ResLoader.Load<Material>("FX/Game/PublicNewGame/AB/fx_mat_weapon_d_1_8");
        }

        if (!_bodyWeapon10Mat)
        {
            _bodyWeapon10Mat = ResLoader.Load<Material>("FX/Game/PublicNewGame/AB/fx_mat_weapon_d_1_10");
        }

        if (!_headWeapon4Mat)
        {
            _headWeapon4Mat = ResLoader.Load<Material>("FX/Game/PublicNewGame/AB/fx_mat_weapon_d_1_4");
        }

        if (!_headWeapon7Mat)
        {
            _headWeapon7Mat = ResLoader.Load<Material>("FX/Game/PublicNewGame/AB/fx_mat_weapon_d_1_7_1");
        }

        if (!_headWeapon9Mat)
        {
            _headWeapon9Mat = ResLoader.Load<Material>("FX/Game/PublicNewGame/AB/fx_mat_weapon_d_1_9");
        }


        // Whole arrays are replaced, so each renderer ends with exactly four materials whatever it
        // had before; _commonWeapon11Mat is shared by both.
        _skeletonData.Smr.materials = new[] { _bodyWeapon6Mat, _bodyWeapon8Mat, _bodyWeapon10Mat, _commonWeapon11Mat, };
        _faceData.Smr.materials = new[] { _headWeapon4Mat, _headWeapon7Mat, _headWeapon9Mat, _commonWeapon11Mat, };
        foreach (var originMeshData in _originMeshList)
        {
            originMeshData.Smr.gameObject.SetActive(false);
        }
    }

    private void Awake()
    {
    }

    private void Update()
    {
        // Pulses the outline alpha: the counter rises by frame time until count/1.5 reaches 1,
        // then falls until it reaches 0, so alpha goes 0 to 1 to 0 over about 3 seconds and can
        // pass either end by one frame's step.
        if (_outlineMat)
        {
            if (!_activeDecrease)
            {
                _deltaTimeCount2 += Time.deltaTime;
            }
            else
            {
                _deltaTimeCount2 -= Time.deltaTime;
            }

            _alphaProgress = _deltaTimeCount2 / 1.5f;
            if (!_activeDecrease && _alphaProgress >= 1.0f)
            {
                _activeDecrease = true;
            }

            if (_activeDecrease && _alphaProgress <= 0.0f)
            {
                _activeDecrease = false;
            }

            _originColor.a = _alphaProgress;
            _outlineMat.SetColor("_Color", _originColor);
        }

        if (_bodyWeapon8Mat && _bodyWeapon10Mat)
        {
            // The test uses the previous frame's value, so the first value below -1 is still
            // applied and only the next frame stops.
            if (_clampY < -1f)
            {
                return;
            }

            _deltaTimeCount += Time.deltaTime;
            // Moves linearly from 0.75 to -1 over 0.8 seconds; at 0.4 s it is 0.75 - 1.75 * 0.5 =
            // -0.125.
            _clampY = 0.75f + (_deltaTimeCount / 0.8f) * -1.75f;
            var notFlow = new Vector2(0, _clampY);
            _bodyWeapon8Mat.SetTextureOffset("_Clamp", notFlow);
            _bodyWeapon10Mat.SetTextureOffset("_maintex", notFlow);
            _headWeapon4Mat.SetTextureOffset("_Clamp", notFlow);
            _headWeapon9Mat.SetTextureOffset("_maintex", notFlow);
        }
    }

    private void OnDestroy()
    {
        RestoreFromBlue();
        RestoreFromLine();
        _skeletonData = null;
        _faceData = null;
        _bodyWeapon6Mat = null;
        _bodyWeapon8Mat = null;
        _bodyWeapon10Mat = null;
        _headWeapon4Mat = null;
        _headWeapon7Mat = null;
        _headWeapon9Mat = null;
        _commonWeapon11Mat = null;
        _outlineMat = null;
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Looks only at direct children, with names lowercased: a child containing "skeleton" is saved
    /// as the skeleton and searched again so deeper children are found; a child containing "head"
    /// has all its renderers, inactive ones included, sorted into the face or the list. The
    /// skeleton test runs first, so a name holding both words counts as skeleton.
    /// </summary>
    private void InitializeMeshData(Transform trans)
    {
        for (int i = 0; i < trans.childCount; i++)
        {
            var child = trans.GetChild(i);
            var childName = child.name.ToLower();
            if (childName.Contains("skeleton"))
            {
                var smr = child.GetComponent<SkinnedMeshRenderer>();
                _skeletonData = new OriginMeshData(childName, smr, smr.materials);
                InitializeMeshData(child);
            }
            else if (childName.Contains("head"))
            {
                var smrList = child.GetComponentsInChildren<SkinnedMeshRenderer>(true);
                foreach (var smr in smrList)
                {
                    var meshData = new OriginMeshData(smr.gameObject.name, smr, smr.materials);
                    if (meshData.IsFace)
                    {
                        _faceData = meshData;
                    }
                    else
                    {
                        _originMeshList.Add(meshData);
                    }
                }
            }
        }
    }

    private sealed class OriginMeshData
    {
        public SkinnedMeshRenderer Smr;
        public Material[] Materials;
        public string Name;

        public OriginMeshData(string name, SkinnedMeshRenderer smr, Material[] materials)
        {
            Name = name;
            Smr = smr;
            Materials = materials;
        }

        public bool IsFace => !string.IsNullOrEmpty(Name) && Name.Contains("head_00");

        public void Restore()
        {
            // Unity reports a destroyed renderer as null here, so restoring after it is gone does
            // nothing.
            if (Smr == null)
            {
                return;
            }

            Smr.materials = Materials;
            Smr.gameObject.SetActive(true);
        }
    }
}

// Stand-in for HUD Navigation System (SickscoreGames.HUDNavigationSystem): the system and its elements keep their settings; an element makes its indicator from its prefab; written from the callers in src/.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace SickscoreGames.HUDNavigationSystem
{
    public enum _RotationReference { Camera}
    public enum _UpdateMode { Update}
    public enum NavigationElementType { }

    public class HUDNavigationSystem : MonoBehaviour
    {
        public Camera PlayerCamera;
        public Transform PlayerController;
        public _RotationReference RotationReference = _RotationReference.Camera;
        public _UpdateMode UpdateMode = _UpdateMode.Update;
        public bool useRadar = true;
        public bool useCompassBar = true;
        public bool useIndicators = true;
        public bool useMinimap = true;
        public float indicatorHideDistance;
    }

    /// <summary>The parts of an indicator: icons, distance text and the prefab's custom transforms.</summary>
    public class HNSIndicatorPrefab : MonoBehaviour
    {
        public Image OnscreenIcon;
        public Image OffscreenIcon;
        public Text OffscreenDistanceText;
        public Transform[] CustomTransforms = new Transform[0];
    }

    [Serializable]
    public class HNSPrefabs
    {
        public HNSIndicatorPrefab IndicatorPrefab;
    }

    /// <summary>A tracked object; while enabled it has an Indicator made from Prefabs.IndicatorPrefab.</summary>
    public class HUDNavigationElement : MonoBehaviour
    {
        public HNSPrefabs Prefabs = new HNSPrefabs();
        public bool useIndicatorDistanceText = true;
        public bool showOffscreenIndicatorDistance;
        public bool useCanvesGroup;
        public Vector3 offsetOnscreenRect;
        public string indicatorOnscreenDistanceTextFormat = "{0}m";
        public string indicatorOffscreenDistanceTextFormat = "{0}m";

        public HNSIndicatorPrefab Indicator { get; private set; }

        void OnEnable()
        {
            if (Indicator == null && Prefabs != null && Prefabs.IndicatorPrefab != null)
            {
                Indicator = Instantiate(Prefabs.IndicatorPrefab.gameObject, transform, false).GetComponent<HNSIndicatorPrefab>();
            }
            if (Indicator != null) Indicator.gameObject.SetActive(true);
        }

        void OnDisable()
        {
            if (Indicator != null) Indicator.gameObject.SetActive(false);
        }
    }
}

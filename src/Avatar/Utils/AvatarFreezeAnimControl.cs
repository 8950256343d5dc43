/*
 * Fades the avatar's ice material over half a second. Awake keeps the first shared material named
 * fx_mat_ice_d_09 under any child skinned mesh; Play restarts the timer, and each Update lowers
 * its _xiosan float from 1.1 toward 0 until 0.5 seconds pass.
 */
using UnityEngine;

namespace Avatar.Utils
{
    public class AvatarFreezeAnimControl : MonoBehaviour
    {
        private Material _iceMaterial;

        private bool _isPlay;
        private const float Xiosan = 1.1f;
        private float _timeCount;

        private void Awake()
        {
            var renderers= gameObject.GetComponentsInChildren<SkinnedMeshRenderer>();

            foreach (var item in renderers)
            {
                // Shared materials are edited directly, so the change reaches every renderer that
                // uses that material asset.
                var materials = item.sharedMaterials;

                foreach (var mat in materials)
                {
                    if (mat.name == "fx_mat_ice_d_09")
                    {
                        _iceMaterial = mat;
                        return;
                    }
                }
                
            }
    

        }

        public void Play()
        {
            _isPlay = true;
            _timeCount = 0;
        }

        public void Stop()
        {
            _isPlay = false;
        }

        public void Update()
        {
            if (_isPlay && _iceMaterial)
            {
                _timeCount += Time.deltaTime;
                if (_timeCount > 0.5f)
                {
                    _isPlay = false;
                }

                // Example: at 0.25 s, v = 1.1 - 0.5 × 1.1 = 0.55; at 0.5 s it reaches 0.
                var v = Xiosan - _timeCount / 0.5f * Xiosan;
                _iceMaterial.SetFloat("_xiosan", v);
            }
        }

        private void OnDestroy()
        {
            Stop();
            _iceMaterial = null;
        }
    }
}

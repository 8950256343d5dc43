/*
 * Singleton that plays a named clip once on a target object's AudioSource.
 */
using UnityEngine;

/// <summary>
/// 音效播放：PlayerSound 在 target 上（没有就加一个）AudioSource 播放 Resources/Sound/ 下的音效。
/// </summary>
public class SoundManage : MonoSingleton<SoundManage>
{
    public void PlayerSound(GameObject target, string soundName)
    {
        if (target == null || string.IsNullOrEmpty(soundName))
        {
            return;
        }
        // Clips are loaded with caching on, so each name is loaded once; if the clip is missing,
        // nothing plays.
        AudioClip clip = ResLoader.Load<AudioClip>(ConstData.SoundPath + soundName, true);
        if (clip == null)
        {
            return;
        }
        AudioSource source = target.GetComponent<AudioSource>();
        if (source == null)
        {
            source = target.AddComponent<AudioSource>();
        }
        // PlayOneShot lets clips overlap on one source instead of cutting off the sound already
        // playing.
        source.PlayOneShot(clip);
    }
}

// Stand-in for UnityEngine (ISerializationCallbackReceiver, called by JsonUtility): written from the callers in src/.
namespace UnityEngine
{
    public interface ISerializationCallbackReceiver
    {
        void OnBeforeSerialize();
        void OnAfterDeserialize();
    }
}

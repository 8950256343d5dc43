/*
 * Converts protobuf messages to and from byte arrays, and T must implement IMessage or the casts
 * throw.
 */
using Google.Protobuf;

namespace Game2.NetCore
{
    public class SerializeUtils
    {
        public static byte[] SerializeByte<T>(T obj)
        {
            if (obj == null)
            {
                // A null object gives a null body, which RawData.Create counts as length zero.
                return null;
            }
            
            return ((IMessage) obj).ToByteArray();
        }

        public static T DeSerialize<T>(byte[] data) where T : new()
        {
            // A throwaway instance is built only to reach its parser.
            return (T)((IMessage)new T()).Descriptor.Parser.ParseFrom(data);
        }
    }
}

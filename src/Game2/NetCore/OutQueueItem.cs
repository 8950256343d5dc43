/*
 * Holds one queued connection event: an Id taken from the constants below, an optional timestamp
 * and a payload such as a RawData or an error record.
 */
namespace Game2.NetCore
{
    public class OutQueueItem
    {
        public const int State = 1;
        public const int Wait = 2;
        public const int ConnStarted = 3;
        public const int ConnClosed = 4;
        public const int ConnError = 5;

        public readonly int Id;
        
        /// <summary>
        /// Stays zero when the two-argument constructor is used.
        /// </summary>
        public int Timestamp;
        
        public readonly object Param;

        public OutQueueItem(int id, object param)
        {
            Id = id;
            Param = param;
        }
        
        public OutQueueItem(int id, int timestamp, object param)
        {
            Id = id;
            Timestamp = timestamp;
            Param = param;
        }
    }
}

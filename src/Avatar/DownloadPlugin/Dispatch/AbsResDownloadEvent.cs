/*
 * Base for dispatch events: the id and options are fixed at construction, while the public TaskId
 * is written by handlers on add and read on remove.
 */
namespace Avatar.DownloadPlugin.Dispatch
{
    public abstract class AbsResDownloadEvent
    {
        public int EventId => _eventId;

        public string TaskId;

        public ResDownloadOptions Options => _options;


        private readonly int _eventId;
        private readonly ResDownloadOptions _options;

        protected AbsResDownloadEvent(int eventId, ResDownloadOptions options)
        {
            _eventId = eventId;
            _options = options;
        }
    }
}

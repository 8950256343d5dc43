/*
 * Stores the arguments of one AvatarCharacterControl.GeneratePart call so it can run later. DoTask
 * replays them unchanged on the stored control, and GeneratePartTaskManager decides when that
 * happens.
 */
namespace Avatar
{
    using System;
    using System.Collections.Generic;

    public class GeneratePartTask
    {
        public AvatarCharacterControl control;
        public Dictionary<long, string> dirList;
        public Action<AvatarCharacterControl> createdDelegate;
        private AvatarLayer _layer;
        private bool _ifInvoke;
        private bool _replaceLast;

        public GeneratePartTask(AvatarCharacterControl control, Dictionary<long, string> dirList, Action<AvatarCharacterControl> createdDelegate, bool replaceLast, bool ifInvoke, AvatarLayer layer)
        {
            this.control = control;
            // Kept by reference, but GeneratePartTaskManager.Regist passes its own copy, so later
            // caller edits do not reach a queued task.
            this.dirList = dirList;
            this._ifInvoke = ifInvoke;
            this._layer = layer;
            this._replaceLast = replaceLast;
            this.createdDelegate = createdDelegate;
        }

        public void DoTask()
        {
            this.control.GeneratePart(this.dirList, this.createdDelegate, this._replaceLast, this._ifInvoke, this._layer);
        }
    }
}

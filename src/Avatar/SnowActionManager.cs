/*
 * Drives an avatar's Animator by action type. Play records the requested type and passes it to a
 * state object chosen for that type, reusing the current state when it is already of the right
 * class. The Animator is taken from the child objects in Awake.
 */
using UnityEngine;

namespace Avatar
{
    public class SnowActionManager : MonoBehaviour
    {
        private Animator _avatarAnimator;
        private SnowActionType _snowActionType;
        private ISnowActionState _snowActionState;

        void Awake()
        {
            // If no child has an Animator, the states receive null and change nothing.
            _avatarAnimator = transform.GetComponentInChildren<Animator>();
        }

        public void OnAttackedAnimationEvent(string gender)
        {
            
        }
        
        public SnowActionType CurrentActionType => _snowActionType;

        public void Play(SnowActionType actionType)
        {
            _snowActionType = actionType;
            // Action types not listed below keep the last chosen state and play through it, or
            // play nothing if no state has been chosen yet.
            switch (actionType)
            {
                case SnowActionType.Attack:
                    if (!(_snowActionState is SnowAttackState))
                    {
                        _snowActionState = new SnowAttackState();
                    }
                    break;
                case SnowActionType.ReadyIdle:
                case SnowActionType.ReadyLeft:
                case SnowActionType.ReadyRight:
                case SnowActionType.ReadyUp:
                case SnowActionType.ReadyDown:
                case SnowActionType.Run:
                case SnowActionType.Thaw:
                case SnowActionType.Icebound:
                //解冻
                case SnowActionType.Unfreeze:
                case SnowActionType.Idle:
                    if (!(_snowActionState is SnowBaseActionState))
                    {
                        _snowActionState = new SnowBaseActionState();
                    }
                    break;
            }
            _snowActionState?.Play(_avatarAnimator,actionType);
        }
    }
}

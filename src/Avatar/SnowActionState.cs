/*
 * Turns a SnowActionType into Animator parameters in two ways: the attack state sets a bool named
 * after the type, and the base state fires a trigger named after the type only while the Attack
 * bool is false.
 */
using UnityEngine;

namespace Avatar
{
    public class SnowBaseActionState : ISnowActionState
    {
        public void Play(Animator animator, SnowActionType actionType)
        {
            if (animator != null)
            {
                if (!animator.GetBool(SnowActionType.Attack.ToString()))
                {
                    animator.SetBool(SnowActionType.Attack.ToString(), false);
                    animator.SetTrigger(actionType.ToString());
                }
            }
        }
    }

    public class SnowAttackState : ISnowActionState
    {
        public void Play(Animator animator, SnowActionType actionType)
        {
            if (animator != null)
            {
                animator.SetBool(actionType.ToString(), true);
            }
        }
    }
}

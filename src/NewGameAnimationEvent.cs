/*
 * Handles animation event callbacks on a model. TriggerEvent puts a pooled attack effect at the
 * right finger bone, turned to match the model, and checks attack range only for the local user.
 * FinishEvent calls the finish method for the action name that SetActionType stored earlier.
 */
using DG.Tweening;
using UnityEngine;

public class NewGameAnimationEvent : MonoBehaviour
{
	private string CurActionName;

	public void TriggerEvent()
	{
		NGBaseControl component = base.GetComponentInParent<NGBaseControl>();
		if ((bool)component)
		{
			Vector3 position = component.Model.SeekTrans("Bip001 R Finger0").position;
			GameObject gameObject = Singleton<ObjectPool>.Instance.Pop(PoolObjectType.Fx_Attack);
			Transform transform = gameObject.transform.SeekTrans("fx_mat_comp_3_1_Finsh");
			// Add the control only when the popped object lacks one, so reused pool objects never
			// get a second copy.
			if (!transform.GetComponent<BaseEffectEventControl>())
			{
				transform.gameObject.AddComponent<BaseEffectEventControl>().SetEffectType(PoolObjectType.Fx_Attack, gameObject);
			}
			gameObject.transform.Position(position);
			gameObject.transform.rotation = component.Model.rotation;
			if (component.PlayerData.userId == Singleton<BaseModel>.Instance.userId)
			{
				component.CheckAttackRange();
			}
		}
	}

	public void FinishEvent()
	{
		NGBaseControl component = base.GetComponentInParent<NGBaseControl>();
		if ((bool)component)
		{
			// An unset or unknown action name finishes nothing.
			if (CurActionName == "Attack")
			{
				component.AttackFinish();
			}
			else if (CurActionName == "Shapeshifting")
			{
				component.ShapeshiftingFinish();
			}
		}
	}

	public void SetActionType(string actionType)
	{
		CurActionName = actionType;
	}
}

using UnityEngine;

#if !SERVER
public class HallTabItem : MonoBehaviour
{
	private bool _isOn;

	public bool isOn {
		set
		{
			_isOn = value;
			_animator.SetBool("Selected", _isOn);
		}
		get
		{
			return _isOn;
		}
	}

	private Animator _animator;

	private void Awake()
	{
		_animator = GetComponent<Animator>();
	}
}
#endif

/*
 * Turns the Image on this object into a horizontal fill from the left and sets how much of it
 * shows. SetProgressValue relies on Awake having already found that Image.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
 public  class HorizontalProgressBar : MonoBehaviour
{
            private bool isInit = false;
            private Image progressBar;

    public  void Awake()
    {
					progressBar = transform.GetComponent<Image>();
						progressBar.type=Image.Type.Filled;
						progressBar.fillMethod=Image.FillMethod.Horizontal;
						progressBar.fillOrigin=0;
    }

    public  void SetProgressValue(float value)
    {
					progressBar.fillAmount = value;
    }

    }

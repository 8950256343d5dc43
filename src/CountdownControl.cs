/*
 * Counts whole seconds down in the Text on this GameObject. Update subtracts one each time a
 * second has built up, until the count reaches 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class CountdownControl : MonoBehaviour
{
    private int _countDownTimeSec = -1;
    float _timer;
    Text _secText;

    void Start()
    {
        _secText = GetComponent<Text>();
    }

    void Update()
    {
        // -1 means idle. For example, StartCountDown(3) shows "2s", "1s" and "0s", one second
        // apart, then stops. The start value itself is never displayed.
        if (_countDownTimeSec > 0)
        {
            _timer += Time.deltaTime;
            if (_timer >= 1)
            {
                _timer = 0;
                _countDownTimeSec--;
                _secText.text = string.Format("{0:G}s", _countDownTimeSec);
            }
        }
        else
        {
            return;
        }
    }

    public void StopCountDown()
    {
        _countDownTimeSec = -1;
    }

    public void StartCountDown(int duration)
    {
        _countDownTimeSec = duration;
    }
}

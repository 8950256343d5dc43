/*
 * Runs a seconds countdown in a child Text with a flashing background. From five seconds left, the
 * "Flicker" image switches between grey and red every half second. When the count passes 0, the
 * object hides itself. StartCountDown activates the GameObject and StopCountDown deactivates it,
 * which also stops Update.
 */
using UnityEngine;
using UnityEngine.UI;
public class FlickerCountdownControl : MineBaseControl
{
    private int _countDownTimeSec = -1;
    float _timerValue;
    float _flickTimerValue;
    Image _flicker;
    Text _timer;
    bool _flickToggle = false;
    Color _garyColor;
    Color _redColor;

    public void Start()
    {
        _flicker = GetChildComponent<Image>(gameObject, "Flicker");
        _timer = GetChildComponent<Text>(gameObject, "Flicker/Timer");
        _garyColor = new Color(0.5490196f, 0.5490196f, 0.5490196f, 0.5490196f);
        _redColor = new Color(0.8962264f, 0.1817818f, 0.1817818f, 0.5490196f);
    }

    public void Update()
    {
        // -1 passes this test, so an idle countdown that is still active goes straight to
        // StopCountDown below and hides.
        if (_countDownTimeSec >= -1)
        {
            _timerValue += Time.deltaTime;
            // The decrement also runs from 0. A start of 2 shows "1s", "0s" and then "-1s", and
            // the hide follows on the same frame.
            if (_timerValue >= 1 && _countDownTimeSec >= 0)
            {
                _timerValue = 0;
                _countDownTimeSec--;
                _timer.text = string.Format("{0:G}s", _countDownTimeSec);
            }
            // The flashing starts below 6 and uses its own half-second timer. _timerValue is reset
            // every second.
            if (_countDownTimeSec <= 5)
            {
                _flickTimerValue += Time.deltaTime;
                if (_flickTimerValue >= 0.5)
                {
                    _flickTimerValue = 0;
                    ActiveFlicker();
                }
            }
            if (_countDownTimeSec == -1)
            {
                StopCountDown();
            }
        }
    }

    public void StopCountDown()
    {
        _countDownTimeSec = -1;
        _flickToggle = false;
        _flickTimerValue = 0;
        _timerValue = 0;
        this.transform.gameObject.SetActive(false);
    }

    public void StartCountDown(int duration)
    {
        _countDownTimeSec = duration;
        _flickTimerValue = 0;
        _timerValue = 0;
        this.transform.gameObject.SetActive(true);
    }

    void ActiveFlicker()
    {
        // When _flickToggle is false the next colour is red, then grey, and so on. StopCountDown
        // resets it so each run starts on red.
        _flicker.color = _flickToggle ? _garyColor : _redColor;
        _flickToggle = !_flickToggle;
    }
}

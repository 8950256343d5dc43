/*
 * Holds snowball-fight tuning values: player and walk speeds, snowball speed, unfreeze and
 * invincibility timings, the camera start pose, camera motion speeds and a shooting angle range.
 * Each value sits in a private field behind a public property whose getter and setter read and
 * write it directly, with no checks or side effects. The class is a plain object, not a
 * MonoBehaviour, so it is created with new and filled through the setters; until then numbers read
 * 0 and strings read null.
 */
using XLua;
using UnityEngine;
using UnityEngine.Events;

public class SnowballFightConfig  {
    /// <summary>
    /// The lowercase id property wraps this field, unlike the PascalCase names of every other
    /// property.
    /// </summary>
    int _id;
    float _playerMoveSpeed ;
    float _playerWalkMoveSpeed ;
    float _snowMoveSpeed ;
    float _unfreezeTime ;
    float _helpUnfreezeTime ;
    float _unfreezeRadius ;
    float _invincibleTime;

    /// <summary>
    /// The camera start position and rotation are kept as raw strings rather than vectors, so any
    /// caller that needs coordinates must parse them itself.
    /// </summary>
    string _cameraStartPos;
    string _cameraStartRotate;

    /// <summary>
    /// The camera values are plain floats, and their setters store negatives and zero exactly as
    /// given.
    /// </summary>
    float _cameraViewingDistance;
    float _cameraMoveDownPosition;
    float _cameraMoveUpPosition;
    float _cameraLeftAndRightSpeed;
    float _cameraUpAndDownSpeed;

    /// <summary>
    /// The shooting angle bounds are set independently, so nothing here keeps the minimum at or
    /// below the maximum.
    /// </summary>
    float _shootMinAngle;
    float _shootMaxAngle;
    /// <summary>
    /// Setting id replaces the stored value with no uniqueness or range check.
    /// </summary>
    public int id
    {
        get
        {
            return _id;
        }

        set
        {
            _id =value;
        }
    }

    public float PlayerMoveSpeed
    {
        get
        {
            return _playerMoveSpeed;
        }

        set
        {
            _playerMoveSpeed = value;
        }
    }

    public float PlayerWalkMoveSpeed
    {
        get
        {
            return _playerWalkMoveSpeed;
        }

        set
        {
            _playerWalkMoveSpeed = value;
        }
    }

    public float SnowMoveSpeed
    {
        get
        {
            return _snowMoveSpeed;
        }

        set
        {
            _snowMoveSpeed = value;
        }
    }

    public float UnfreezeTime
    {
        get
        {
            return _unfreezeTime;
        }

        set
        {
            _unfreezeTime = value;
        }
    }

    public float HelpUnfreezeTime
    {
        get
        {
            return _helpUnfreezeTime;
        }

        set
        {
            _helpUnfreezeTime = value;
        }
    }

    public float UnfreezeRadius
    {
        get
        {
            return _unfreezeRadius;
        }

        set
        {
            _unfreezeRadius = value;
        }
    }

    /// <summary>
    /// The invincibility duration is stored with no validation, the same way as the unfreeze
    /// timings above.
    /// </summary>
    public float InvincibleTime
    {
        get
        {
            return _invincibleTime;
        }

        set
        {
            _invincibleTime = value;
        }
    }

    public string CameraStartPos
    {
        get
        {
            return _cameraStartPos;
        }

        set
        {
            _cameraStartPos = value;
        }
    }

    public string CameraStartRotate
    {
        get
        {
            return _cameraStartRotate;
        }

        set
        {
            _cameraStartRotate = value;
        }
    }

    public float CameraViewingDistance
    {
        get
        {
            return _cameraViewingDistance;
        }

        set
        {
            _cameraViewingDistance = value;
        }
    }

    public float CameraMoveDownPosition
    {
        get
        {
            return _cameraMoveDownPosition;
        }

        set
        {
            _cameraMoveDownPosition = value;
        }
    }

    public float CameraMoveUpPosition
    {
        get
        {
            return _cameraMoveUpPosition;
        }

        set
        {
            _cameraMoveUpPosition = value;
        }
    }

    public float CameraLeftAndRightSpeed
    {
        get
        {
            return _cameraLeftAndRightSpeed;
        }

        set
        {
            _cameraLeftAndRightSpeed = value;
        }
    }

    public float CameraUpAndDownSpeed
    {
        get
        {
            return _cameraUpAndDownSpeed;
        }

        set
        {
            _cameraUpAndDownSpeed = value;
        }
    }

    public float ShootMinAngle
    {
        get
        {
            return _shootMinAngle;
        }

        set
        {
            _shootMinAngle = value;
        }
    }

    public float ShootMaxAngle
    {
        get
        {
            return _shootMaxAngle;
        }

        set
        {
            _shootMaxAngle = value;
        }
    }
}

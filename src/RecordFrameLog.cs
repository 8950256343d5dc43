/*
 * Records a room's match as a protobuf FrameLog. On request it also writes the log to a local
 * file, uploads it and deletes the local copy once the upload completes. InitRecordLog must run
 * first: it sets the on/off flag and builds the header with room, map, device and user data. Each
 * frame then calls InitPreFrameLog, which opens a new PerFrameLog with a timestamp and memory
 * figures. The other Record methods append gold, player and change entries either to that current
 * frame or to the header.
 */
using System.Collections;
using System.Collections.Generic;
using Google.Protobuf;
using UnityEngine;
using UnityEngine.Profiling;

public class RecordFrameLog : Singleton<RecordFrameLog>
{
    /// <summary>
    /// Whole log for the current room; null when recording is off.
    /// </summary>
    FrameLog _frameLog;
    /// <summary>
    /// Frame currently being filled. RecordChangeType and RecordSpecialUserPosition write into it,
    /// so InitPreFrameLog must already have run for this frame.
    /// </summary>
    PerFrameLog _perFrameLog;
    long _lastFrameTime;
    /// <summary>
    /// Gate checked by each public recording call; when false they return without touching the log.
    /// </summary>
    bool _recordFrameLog;

    //房间开始前初始化
    public void InitRecordLog(bool frameLog, int roomId, int index, int mapId)
    {
        // Drops any log from a previous room, so a room with recording off leaves nothing for
        // WriteFileToLocal to write.
        _frameLog = null;
        
        _recordFrameLog = frameLog;
		
        if (frameLog)
        {
            _frameLog = new FrameLog();

            FrameHeader header = new FrameHeader();
            header.RoomId = roomId;
            header.RoomIndex = index;
            header.MapId = mapId;
            header.DeviceInfo = $"{Singleton<HttpHead>.Instance.GetCommonHeaderJson()}" +
                                $"App打包时间: {UnityCallOtherPlatform.getBuildTime()}";
            header.MyUserId = (int)Singleton<BaseModel>.Instance.userId;
            _frameLog.FrameHeader = header;
        }
    }

    //每帧记录开始前记录基础数据
    public void InitPreFrameLog(int frameIndex,int frameMs)
    {
        if (_recordFrameLog)
        {
            _perFrameLog = null;
            _perFrameLog = new PerFrameLog();
            _perFrameLog.Timestamp = Base.GetTimeStamp();
            _perFrameLog.FrameIndex = frameIndex;
            // Time since the previous frame's start; frame 0 has no predecessor and records 0.
            _perFrameLog.FrameInterval = (frameIndex == 0 ? 0 : (_perFrameLog.Timestamp - _lastFrameTime));
            _lastFrameTime = Base.GetTimeStamp();
            MemoryInfo memoryInfo = new MemoryInfo();
            memoryInfo.ReservedMemory = Profiler.GetTotalReservedMemoryLong();
            memoryInfo.AllocatedMemory = Profiler.GetTotalAllocatedMemoryLong();
            memoryInfo.UnusedMemory = Profiler.GetTotalUnusedReservedMemoryLong();
            _perFrameLog.MemoryInfo = memoryInfo;
            _frameLog.PerFrameLogs.Add(_perFrameLog);

            // Number of frames in about one second. With 55 ms frames, 1000 / 55 = 18, so frames
            // 0, 18, 36 and so on take a snapshot. A frameMs of 0 fails with a divide by zero
            // here; a frameMs above 1000 makes tCount 0 and fails at the modulo below.
            int tCount = 1000 / frameMs;

            if (frameIndex % tCount == 0)
            {
                // Frame 0 stores the starting player transforms in the header; later periodic
                // frames store a position-only snapshot in the frame itself.
                if (frameIndex == 0)
                {
                    RecordHeaderUser();
                }
                else
                {
                    RecordSpecialOrFixedTimeInfo(ChangeType.Move, null, null, 0, true);
                }
            }
        }
    }

    #region 记录gold信息

    public void RecordGoldInfo(bool isInit, GolodInifo inifo, ChangeType type, int userId = 0)
    {
        if (_recordFrameLog)
        {
            // Initial gold goes into the header's gold list; later gold events become change
            // entries of the given type in the current frame.
            if (isInit)
            {
                GoldInfo goldInfo = new GoldInfo();
                goldInfo.Id = inifo.id;
                goldInfo.Amount = inifo.amount;
                goldInfo.Position.AddRange(inifo.position);
                goldInfo.Rotation.AddRange(inifo.rotation);
                _frameLog.FrameHeader.GoldInfos.Add(goldInfo);
            }
            else
            {
                RecordSpecialOrFixedTimeInfo(type,null,inifo,userId);
            }
        }
    }

    #endregion

    #region 记录角色变化信息

    /// <summary>
    /// Copies every player's user id, position and Euler rotation into the header's player list.
    /// </summary>
    void RecordHeaderUser()
    {
        foreach (var player in RuningGameManager.GetInstance().BasePlayerList)
        {
            FramePlayerInfo playerInfo = new FramePlayerInfo();
            playerInfo.UserId = player.PlayerData.UserId;
            playerInfo.PlayerPositions.AddRange(player.Vector3ToFloatList(player.transform.position));
            playerInfo.PlayerRotations.AddRange(player.Vector3ToFloatList(player.transform.rotation.eulerAngles));
            _frameLog.FrameHeader.PlayerInfos.Add(playerInfo);
        }
    }

    /// <summary>
    /// With onlyPosition set, no change entry is written and only player positions are captured.
    /// Otherwise a change entry is added, and positions are captured as well unless the type is
    /// Move.
    /// </summary>
    public void RecordSpecialOrFixedTimeInfo(ChangeType type, BaseControl control, GolodInifo goldInfo, int userId = 0,bool onlyPosition = false)
    {
        if (_recordFrameLog)
        {
            if (!onlyPosition)
            {
                RecordChangeType(type, control, goldInfo, userId);
            }

            if ((type != ChangeType.Move) || onlyPosition)
            {
                RecordSpecialUserPosition(onlyPosition);
            }
        }
    }

    /// <summary>
    /// Coin types read goldInfo and ignore control; PickCoin also stores userId as the picker.
    /// Attack, BeAttacked and Move read control, storing control's user as UserId and the userId
    /// argument in Id. Any other type adds an entry carrying only its ChangeType.
    /// </summary>
    void RecordChangeType(ChangeType type, BaseControl control, GolodInifo goldInfo, int userId)
    {
        ChangeInfo changeInfo = new ChangeInfo();
        changeInfo.ChangeType = type;
        switch (type)
        {
            case ChangeType.AddCoin:
                changeInfo.Id = goldInfo.id;
                changeInfo.Amount = goldInfo.amount;
                changeInfo.Position.AddRange(goldInfo.position);
                changeInfo.Rotation.AddRange(goldInfo.rotation);
                break;

            case ChangeType.PickCoin:
                changeInfo.Id = goldInfo.id;
                changeInfo.Amount = goldInfo.amount;
                changeInfo.UserId = userId;
                changeInfo.Position.AddRange(goldInfo.position);
                changeInfo.Rotation.AddRange(goldInfo.rotation);
                break;

            case ChangeType.Attack:
                changeInfo.UserId = control.PlayerData.UserId;
                changeInfo.Id = userId;
                changeInfo.Position.AddRange(control.Vector3ToFloatList(control.transform.position));
                changeInfo.Rotation.AddRange(control.Vector3ToFloatList(control.transform.rotation.eulerAngles));
                break;

            case ChangeType.BeAttacked:
                changeInfo.UserId = control.PlayerData.UserId;
                changeInfo.Id = userId;
                changeInfo.Position.AddRange(control.Vector3ToFloatList(control.transform.position));
                changeInfo.Rotation.AddRange(control.Vector3ToFloatList(control.transform.rotation.eulerAngles));
                break;
            
            case ChangeType.Move:
                changeInfo.UserId = control.PlayerData.UserId;
                changeInfo.Id = userId;
                changeInfo.Position.AddRange(control.Vector3ToFloatList(control.transform.position));
                changeInfo.Rotation.AddRange(control.Vector3ToFloatList(control.transform.rotation.eulerAngles));
                break;
        }
        _perFrameLog.ChangeInfoList.Add(changeInfo);
    }

    void RecordSpecialUserPosition(bool onlyPosition)
    {
        // Because && binds tighter than ||, a snapshot is taken when the frame has no locations
        // yet, or when the call is position-only and the frame has no change entries.
        if (onlyPosition && _perFrameLog.ChangeInfoList.Count == 0 || _perFrameLog.PlayerLocationList.Count == 0)
        {
            foreach (var player in RuningGameManager.GetInstance().BasePlayerList)
            {
                PlayerInfo playerInfo = new PlayerInfo();
                playerInfo.UserId = player.PlayerData.UserId;
                playerInfo.RoleType = (int)player.PlayerData.Role;
                playerInfo.Position.AddRange(player.Vector3ToFloatList(player.transform.position));
                playerInfo.Rotation.AddRange(player.Vector3ToFloatList(player.transform.rotation.eulerAngles));
                _perFrameLog.PlayerLocationList.Add(playerInfo);
            }
        }
    }

    #endregion

    public void WriteRecordFile()
    {
        UIAdapter.Instance.StartCoroutine(WriteFileToLocal());
    }
    IEnumerator WriteFileToLocal()
    {
        if (_frameLog != null)
        {
            yield return new WaitForSeconds(1f);

            // For room 12, index 3 and user 456 the file name is 12_3_456.txt.
            string fileName = $"{_frameLog.FrameHeader.RoomId}_{_frameLog.FrameHeader.RoomIndex}_{_frameLog.FrameHeader.MyUserId}.txt";

            string filePath = FileUtils.Instance.WriteFileWithBinary(fileName, _frameLog.ToByteArray());
          
            UploadFileToQiniu(filePath);
        }
    }



    void UploadFileToQiniu(string info)
    {
        UploadService uploadService = new UploadService(info, UploadMineType.text, "log", "frameLog");
        uploadService.StartUpload();
        // When the upload reports completion, the file at that path is deleted.
        uploadService.CompleteHandler = (s, service) => { IOExtension.DeleteFileIfExists(s); };
    }
}

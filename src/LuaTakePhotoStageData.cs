/*
 * Plain data holders for photo scenes, rooms, room users and labels as received from the server.
 * The paged lists keep their nextPageRecord string next to their entries.
 */
using System.Collections.Generic;
using UnityEngine;

public class TakePhotoSceneInfo
{
    public long audioBytes;

    public string audioUrl;

    public long bgImgBytes;

    public string bgImgUrl;

    /// <summary>
    /// countDownSec is a long here but an int in MyRoom, so copying it across needs an explicit
    /// cast.
    /// </summary>
    public long countDownSec;

    public string description;

    public long id;

    public int personNumLimit;
    
    public string shareDesc;

    public int type;

    public long updateTime;

    public long zipBytes;

    public string zipUrl;

    public long actionId;
    public int actionType;

    public int applyGender;

    // 关联的场景id
    public int associatedSceneId;

    // 分享图片url
    public string shareImgUrl;

    // 安卓封面图etc url
    public string androidCoverEtcFileUrl;
    // 苹果封面图etc url
    public string iosCoverEtcFileUrl;
}

public class TakePhotoScene
{
    public string coverUrl;

    public string bgImgUrl;

    public long id;

    public int type;
    public string iconUrl;
    //场景所关联的室间id
    public long roomId;

    /// <summary>
    /// Defaults to black for every new scene unless a value is assigned.
    /// </summary>
    public Color color = Color.black;
}

public class MyRoom
{
    // 自动开启倒计时时长
    public int countDownSec;
    public string coverUrl;
    // 当前人数
    public int peopleCount;
    public int roomId;
}

public class RoomUsers
{
    public List<UserFigureVO> list;
}

public class TakePhotoLabelList
{
    public List<TakePhotoLabel> list;
}
public class TakePhotoLabel
{
    public long id;
    public string name;
}

public class TakePhotoSceneList
{
    public List<TakePhotoScene> list;
    public string nextPageRecord;

    /// <summary>
    /// These three values start at 0 for each new list and are plain state kept alongside the paged
    /// entries.
    /// </summary>
    public int lastIndex;
    public float lastPosition;
    public int showIndex;
}

public class MyRoomList
{
    public List<MyRoom> list;
    public string nextPageRecord;
}

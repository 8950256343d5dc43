/*
 * Data holders for a multiplayer mine-grid game room: the room's state, per-round start and result
 * payloads, countdown timers, and the room's player and viewer lists. MineRoomData brings these
 * together, and its Reset puts the room back into the preparing state while clearing its lists in
 * place rather than replacing them. RoundCellData turns a round step into a CellData with no
 * marks.
 */
using System.Collections.Generic;
using UnityEngine;

public class MineRoomData
{
	  public int roomId
	{
        get;
        set;
    }

	  public string teamId
	{
		get;
		set;
	}

    public int gameId
    {
        get;
        set;
    }

    public MineData.GameState status
    {
        get;
        set;
    }

    public int round
    {
        get;
        set;
    }

    public bool roundClickable
    {
        get;
        set;
    }

    public int residualMines
    {
        get;
        set;
    }

    public int minUserCount {
        get;
        set;
    }

    public bool lastRound {
        get;
        set;
    }

    public List<List<CellData>> map
    {
        get;
        set;
    }

    public CountDownData countDown
    {
        get;
        set;
    }

    public List<MarkData> roundMark;
    public RoomUsersData room;
    public bool ready = false;

    /// <summary>
    /// Returns the list object held by room, so callers share it and see any later changes; this
    /// throws if room is null.
    /// </summary>
    public List<UserData> GetUsers()
    {
        return room.users;
    }

    public List<UserData> GetViewer()
    {
        return room.visitor;
    }


    /// <summary>
    /// Zeroes the round and identity fields and empties the map and user lists in place, so
    /// references held elsewhere see the cleared contents; teamId, minUserCount, countDown,
    /// roundMark and ready keep their current values.
    /// </summary>
    public void Reset()
    {
        this.roundClickable = false;
        this.residualMines = 0;
        this.round = 0;
        this.status = MineData.GameState.Preparing;
	    this.roomId = 0;
        this.gameId = 0;
        this.lastRound = false;
        if (this.room != null)
        {
            this.room.Reset();
        }
        if (this.map!=null)
        {
            this.map.Clear();
        }
    }
}

public class RoundMaskData {
  public long openId;
  public MarkLocation location;
  public int action;
}

public class CountDownData {
  public int gameStart {
    get;
    set;
  }
  public int roundResult {
    get;
    set;
  }
  public int roundStart {
    get;
    set;
  }
  public int defaultGameStart {
    get;
    set;
  }
  public int defaultRoundResult {
    get;
    set;
  }
  public int defaultRoundStart {
    get;
    set;
  }
}

public class RoundStartData {
  public int round {
    get;
    set;
  }
  public int countdown {
    get;
    set;
  }
  public bool lastRound {
    get;
    set;
  }
  public int residualMines {
    get;
    set;
  }
  public List<RoundCellData> steps {
    get;
    set;
  }
}

public class RoundCellData {
  public MineData.RoundMarkType type {
    get;
    set;
  }
  public int value {
    get;
    set;
  }
  public MarkLocation location {
    get;
    set;
	}
	public CellData ConvertCellData()
	{
		// The cast gives the null argument the type of a mark list when the CellData constructor
		// is chosen.
		return new CellData((List<MarkData>)null, type, value);
	}
}

public class RoundResultData {
  public int roomId {
    get;
    set;
  }
  public int interval {
    get;
    set;
  }
  public List<ResultUserData> users {
    get;
    set;
  }
}


public class ResultUserData : BaseUserData {
  public int value {
    get;
    set;
  }
  public MarkLocation location {
    get;
    set;
  }
}

public class RoomUsersData
{
    public List<UserData> users
    {
        get;
        set;
    }
    public List<UserData> visitor
    {
        get;
        set;
    }

    /// <summary>
    /// A list is cleared only if present; a null list stays null.
    /// </summary>
    public void Reset()
    {
        if (users!=null)
        {
            this.users.Clear();
        }
        if (visitor!=null)
        {
            this.visitor.Clear();
        }
    }

}

/// <summary>
/// Same shape as RoomUsersData, but the viewer list is named visitors and there is no Reset.
/// </summary>
public class RoomUsersData2
{
    public List<UserData> users {
        get;
        set;
    }
    public List<UserData> visitors {
        get;
        set;
    }
}

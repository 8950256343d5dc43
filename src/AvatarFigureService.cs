/*
 * Caches AvatarFigureData per user id in a singleton, and _ids records the insertion order so the
 * oldest entries can be evicted. UpdateFigure creates an entry, or replaces the figure when the
 * version differs and resets that variant's download state to Initial. GetFigureData builds the
 * local user's Normal entry from BaseModel on a cache miss. The setters route through
 * GetFigureData and do nothing for an unknown user. Down hands the work to FigureDownloadService.
 */
using System.Collections.Generic;
using Avatar;
using Avatar.DownloadPlugin;

public class AvatarFigureService : Singleton<AvatarFigureService>
{
    /// <summary>
    /// Once more than 50 ids are cached, the 10 oldest are dropped before the next insert.
    /// </summary>
    private const int MaxCacheLength = 50;
    private const int RemoveCacheLength = 10;

    private Dictionary<long, AvatarFigureData> _figures;
    /// <summary>
    /// Lists the cached user ids in insertion order, oldest first; each add and remove in this
    /// class keeps it in step with _figures.
    /// </summary>
    private List<long> _ids;

    public AvatarFigureService()
    {
        _figures = new Dictionary<long, AvatarFigureData>();
        _ids = new List<long>();
    }

    public void InitFigure(long userId, UserFigureVO userFigureVo, long updateV, bool isGame)
    {
        UpdateFigure(userId, userFigureVo, updateV, isGame);
    }

    public void UpdateFigure(long userId, UserFigureVO userFigureVo, long updateV, bool isGame)
    {
        // For example, with 51 ids cached, ids 0–9 are removed from both collections, leaving 41,
        // and a new user then makes 42.
        if (_ids.Count > MaxCacheLength)
        {
            foreach (var id in _ids.GetRange(0, RemoveCacheLength))
            {
                _figures.Remove(id);
            }

            _ids.RemoveRange(0, RemoveCacheLength);
        }

        if (!_figures.ContainsKey(userId))
        {
            var figureData = new AvatarFigureData(userId, userFigureVo, isGame, updateV);
            _figures.Add(userId, figureData);
            _ids.Add(userId);
        }
        else
        {
            var figureData = _figures[userId];
            // An equal version leaves both the figure and its state untouched. A different
            // version, even a lower one, replaces the figure and sets the state back to Initial.
            if (figureData.GetUpdateV(isGame) != updateV)
            {
                figureData.UpdateFigure(updateV, userFigureVo, isGame);
                UpdateFigureDataStatus(userId, ResDownloadState.Initial, isGame);
            }
        }
    }

    private void RemoveFigure(long userId)
    {
        if (_figures.ContainsKey(userId))
        {
            _figures.Remove(userId);
            _ids.Remove(userId);
        }
    }

    public UserFigureVO GetFigure(long userId, bool isGame)
    {
        return GetFigureData(userId, isGame)?.GetFigureVo(isGame);
    }

    /// <summary>
    /// isGame only matters on a miss. The local user's Normal figure is created with version 0, so
    /// a later UpdateFigure with a nonzero version replaces it. This insert does not run the
    /// eviction check.
    /// </summary>
    public AvatarFigureData GetFigureData(long userId, bool isGame)
    {
        if (_figures.ContainsKey(userId))
            return _figures[userId];

        if (userId == Singleton<BaseModel>.Instance.userId && !isGame)
        {
            var figureData = new AvatarFigureData(userId, Singleton<BaseModel>.Instance.figure, isGame, 0);
            _figures.Add(userId, figureData);
            _ids.Add(userId);
            return figureData;
        }

        return null;
    }

    public void SetFigureCloth(long userId, Dictionary<long, string> clothDict, bool isGame)
    {
        GetFigureData(userId, isGame)?.UpdateClothes(isGame, clothDict);
    }

    public void SetFigureTexture(long userId, Dictionary<AvatarPart, string> textureDict, bool isGame)
    {
        GetFigureData(userId, isGame)?.UpdateTextures(isGame, textureDict);
    }

    public void UpdateFigureDataStatus(long userId, ResDownloadState state, bool isGame)
    {
        GetFigureData(userId, isGame)?.UpdateState(isGame, state);
    }

    /// <summary>
    /// Writes lastUpdateTime on the figure object, not the UpdateVs entry, so it does not affect
    /// the version comparison in UpdateFigure.
    /// </summary>
    public void UpdateFigureUpdateV(long userId, long updateV, bool isGame)
    {
        var figure = GetFigure(userId, isGame);
        if (figure != null)
            figure.lastUpdateTime = updateV;
    }

    /// <summary>
    /// An uncached user that cannot be created reports Initial.
    /// </summary>
    public ResDownloadState GetFigureDataStatus(long userId, bool isGame)
    {
        var figure = GetFigureData(userId, isGame);
        if (figure != null)
            return figure.GetState(isGame);

        return ResDownloadState.Initial;
    }

    /// <summary>
    /// Passes all arguments unchanged to FigureDownloadService, including the optional callback,
    /// which receives the figure data and the extra string.
    /// </summary>
    public void Down(long userId, string extra, bool isGame, System.Action<AvatarFigureData, string> callback = null)
    {
        Singleton<FigureDownloadService>.Instance.Down(userId, extra, isGame, callback);
    }

    public void ClearX(long userId)
    {
        RemoveFigure(userId);
    }

    /// <summary>
    /// Resets the states of both variants to Initial; the isGame argument is not read.
    /// </summary>
    public void NeedUpdate(long userId, bool isGame = false)
    {
        UpdateFigureDataStatus(userId, ResDownloadState.Initial, true);
        UpdateFigureDataStatus(userId, ResDownloadState.Initial, false);
    }

    public void ClearAll()
    {
        _figures.Clear();
        _ids.Clear();
    }

    /// <summary>
    /// Uses a new AvatarResService for each call and attaches the control before setting resources
    /// from figureVo.
    /// </summary>
    public void SetupFigure(AvatarCharacterControl control, UserFigureVO figureVo, AvatarLayer layer)
    {
        var resService = new AvatarResService(true);
        resService.SetCharacterCtrl(control);
        resService.SetAllRes(figureVo, null, null, false, layer);
    }

    private void Demo(AvatarCharacterControl control, long userId, bool isGame)
    {
        AvatarFigureService.Instance.Down(userId, "", isGame,
            (data, extra) =>
            {
                AvatarFigureService.Instance.SetupFigure(control, data.GetFigureVo(isGame), AvatarLayer.PostProcessing);
            });
        AvatarFigureService.Instance.NeedUpdate(userId, isGame);
    }
}

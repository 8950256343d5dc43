/*
 * Keeps one user's avatar figure state in two variants, Normal and Game, held in parallel
 * dictionaries keyed by FigureType, and every method picks the key from its isGame flag. The
 * constructor fills UpdateVs, UserFigureVos and States for both keys, but Clothes and Textures
 * start empty. Getters fall back to a default (0, Initial, null or a new empty dictionary) when a
 * key is missing. Update methods overwrite only the chosen variant and leave the other one as it
 * was.
 */
using System.Collections.Generic;
using Avatar.DownloadPlugin;

public class AvatarFigureData
{
    public enum FigureType
    {
        Normal,
        Game
    }

    /// <summary>
    /// Holds a version number per variant; AvatarFigureService compares it with an incoming version
    /// to decide whether to replace the figure.
    /// </summary>
    public Dictionary<FigureType, long> UpdateVs;
    public long UserId;
    public Dictionary<FigureType, UserFigureVO> UserFigureVos;
    public Dictionary<FigureType, ResDownloadState> States;

    public Dictionary<FigureType, Dictionary<long, string>> Clothes;
    public Dictionary<FigureType, Dictionary<AvatarPart, string>> Textures;

    /// <summary>
    /// The variant named by isGame gets updateV and userFigureVo, and the other gets 0 and null.
    /// For example, isGame true with updateV 7 gives Game→7 and Normal→0, and both states start as
    /// Initial.
    /// </summary>
    public AvatarFigureData(long userId, UserFigureVO userFigureVo, bool isGame, long updateV)
    {
        UserId = userId;
        UserFigureVos = new Dictionary<FigureType, UserFigureVO>();
        Clothes = new Dictionary<FigureType, Dictionary<long, string>>();
        Textures = new Dictionary<FigureType, Dictionary<AvatarPart, string>>();
        States = new Dictionary<FigureType, ResDownloadState>();
        States.Add(FigureType.Normal, ResDownloadState.Initial);
        States.Add(FigureType.Game, ResDownloadState.Initial);
        UpdateVs = new Dictionary<FigureType, long>();
        if (isGame)
        {
            UpdateVs.Add(FigureType.Normal, 0);
            UpdateVs.Add(FigureType.Game, updateV);
            UserFigureVos.Add(FigureType.Game, userFigureVo);
            UserFigureVos.Add(FigureType.Normal, null);
        }
        else
        {
            UpdateVs.Add(FigureType.Normal, updateV);
            UpdateVs.Add(FigureType.Game, 0);
            UserFigureVos.Add(FigureType.Normal, userFigureVo);
            UserFigureVos.Add(FigureType.Game, null);
        }
    }

    /// <summary>
    /// Writes the version first and then the figure for the same variant. It does not touch States,
    /// so the caller resets the download state itself.
    /// </summary>
    public void UpdateFigure(long updateV, UserFigureVO userFigureVo, bool isGame)
    {
        UpdateUpdateV(isGame, updateV);
        if (isGame)
            UserFigureVos.AddOrReplace(FigureType.Game, userFigureVo);
        else
            UserFigureVos.AddOrReplace(FigureType.Normal, userFigureVo);
    }

    public void UpdateState(bool isGame, ResDownloadState state)
    {
        if (isGame)
            States.AddOrReplace(FigureType.Game, state);
        else
            States.AddOrReplace(FigureType.Normal, state);
    }

    /// <summary>
    /// Because the fields are public, a key may be removed from outside; in that case Initial is
    /// returned instead of throwing.
    /// </summary>
    public ResDownloadState GetState(bool isGame)
    {
        if (isGame)
        {
            if (States.ContainsKey(FigureType.Game))
                return States[FigureType.Game];

            return ResDownloadState.Initial;
        }

        if (States.ContainsKey(FigureType.Normal))
            return States[FigureType.Normal];

        return ResDownloadState.Initial;
    }

    public void UpdateUpdateV(bool isGame, long updateV)
    {
        if (isGame)
            UpdateVs.AddOrReplace(FigureType.Game, updateV);
        else
            UpdateVs.AddOrReplace(FigureType.Normal, updateV);
    }

    public long GetUpdateV(bool isGame)
    {
        if (isGame)
        {
            if (UpdateVs.ContainsKey(FigureType.Game))
                return UpdateVs[FigureType.Game];

            return 0;
        }

        if (UpdateVs.ContainsKey(FigureType.Normal))
            return UpdateVs[FigureType.Normal];

        return 0;
    }

    public void UpdateClothes(bool isGame, Dictionary<long, string> clothDict)
    {
        if (isGame)
            Clothes.AddOrReplace(FigureType.Game, clothDict);
        else
            Clothes.AddOrReplace(FigureType.Normal, clothDict);
    }

    /// <summary>
    /// On a hit this returns the stored dictionary itself, so a caller's edits change the cached
    /// clothes. On a miss the new empty dictionary is not stored, so adding to it changes nothing
    /// here.
    /// </summary>
    public Dictionary<long, string> GetClothes(bool isGame)
    {
        if (isGame)
        {
            if (Clothes.ContainsKey(FigureType.Game))
                return Clothes[FigureType.Game];

            return new Dictionary<long, string>();
        }

        if (Clothes.ContainsKey(FigureType.Normal))
            return Clothes[FigureType.Normal];

        return new Dictionary<long, string>();
    }

    public void UpdateTextures(bool isGame, Dictionary<AvatarPart, string> textureDict)
    {
        if (isGame)
            Textures.AddOrReplace(FigureType.Game, textureDict);
        else
            Textures.AddOrReplace(FigureType.Normal, textureDict);
    }

    /// <summary>
    /// Behaves like GetClothes: it shares the stored dictionary on a hit and returns an unstored
    /// empty one on a miss.
    /// </summary>
    public Dictionary<AvatarPart, string> GetTextures(bool isGame)
    {
        if (isGame)
        {
            if (Textures.ContainsKey(FigureType.Game))
                return Textures[FigureType.Game];

            return new Dictionary<AvatarPart, string>();
        }

        if (Textures.ContainsKey(FigureType.Normal))
            return Textures[FigureType.Normal];

        return new Dictionary<AvatarPart, string>();
    }

    /// <summary>
    /// This can return null even when the key exists, because the constructor stores null for the
    /// variant it was not given.
    /// </summary>
    public UserFigureVO GetFigureVo(bool isGame)
    {
        if (isGame)
        {
            if (UserFigureVos.ContainsKey(FigureType.Game))
                return UserFigureVos[FigureType.Game];

            return null;
        }

        if (UserFigureVos.ContainsKey(FigureType.Normal))
            return UserFigureVos[FigureType.Normal];

        return null;
    }
}

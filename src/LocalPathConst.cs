/*
 * Builds resource folder paths as compile-time string constants by joining a shared root with a
 * per-game folder. Each game gets an image path under UI/Game/ and a prefab path under
 * Prefab/Game/, and the FX paths reuse the game folder names under FX/Game/.
 */
using XLua;

[Hotfix]
public class LocalPathConst
{
    private const string ImageDir = "UI/";
    private const string PrefabDir = "Prefab/";
    
    /// <summary>
    /// Every folder constant ends with a slash, so joining two of them yields a valid path without
    /// inserting a separator.
    /// </summary>
    private const string GamePrefabDir = "Prefab/Game/";
    private const string GameImageDir = "UI/Game/";

    // publicOldGameDir
    private const string OldGameDir = "PublicOldGame/AB/";
    /// <summary>
    /// Example: "UI/Game/" + "PublicOldGame/AB/" gives "UI/Game/PublicOldGame/AB/"; the matching
    /// prefab path is "Prefab/Game/PublicOldGame/AB/".
    /// </summary>
    public const string OldGameCommonImageDir = GameImageDir + OldGameDir;
    public const string OldGameCommonPrefabDir = GamePrefabDir + OldGameDir;
    
    // publicNewGameDir
    private const string NewGameDir = "PublicNewGame/AB/";
    public const string NewGameCommonImageDir = GameImageDir + NewGameDir;
    public const string NewGameCommonPrefabDir = GamePrefabDir + NewGameDir;

    // GameMineDir
    private const string MineGameDir = "Mine/AB/";
    public const string GameMineImageDir = GameImageDir + MineGameDir;
    public const string GameMinePrefabDir = GamePrefabDir + MineGameDir;

    // BilliardGameDir
    private const string BilliardGameDir = "Billiard/AB/";
    public const string GameBilliardImageDir = GameImageDir + BilliardGameDir;
    public const string GameBilliardPrefabDir = GamePrefabDir + BilliardGameDir;
    
    // GobangGameDir
    private const string GobangGameDir = "Gobang/AB/";
    public const string GameGobangImageDir = GameImageDir + GobangGameDir;
    public const string GameGobangPrefabDir = GamePrefabDir + GobangGameDir;
    
    // BeastGameDir
    private const string BeastGameDir = "Beast/AB/";
    public const string GameBeastImageDir = GameImageDir + BeastGameDir;
    public const string GameBeastPrefabDir = GamePrefabDir + BeastGameDir;
    
    // SnowballFightGameDir
    private const string SnowballFightGameDir = "SnowballFight/AB/";
    public const string GameSnowballFightImageDir = GameImageDir + SnowballFightGameDir;
    public const string GameSnowballFightPrefabDir = GamePrefabDir + SnowballFightGameDir;
    
    // RunningGameDir
    private const string RunningGameDir = "Running/AB/";
    public const string GameRunningImageDir = GameImageDir + RunningGameDir;
    public const string GameRunningPrefabDir = GamePrefabDir + RunningGameDir;
    
    // FX
    private const string FxGameDir = "FX/Game/";
    /// <summary>
    /// FxPublicNewGameDir resolves to "FX/Game/PublicNewGame/AB/" and FxRunningGameDir to
    /// "FX/Game/Running/AB/"; changing NewGameDir or RunningGameDir moves both the UI and FX paths.
    /// </summary>
    public const string FxPublicNewGameDir = FxGameDir + NewGameDir;
    public const string FxRunningGameDir = FxGameDir + RunningGameDir;
}

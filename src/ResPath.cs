// 资源路径

public class ResPath
{
    // 预制体
    public const string TracePlayerNotice = "Notice/TracePlayerNotice";
    /// <summary>
    /// Resource paths for canvas prefabs, in the same folder form as the notice prefab path the
    /// enemy loads.
    /// </summary>
    public const string DieStateBg = "Notice/DieStateCanvas";
    public const string SuccessStateBg = "Notice/SuccessStateCanvas";
    
    // 图片
    public const string SoundOnSprite = "son";
    /// <summary>
    /// Short sprite names rather than folder paths.
    /// </summary>
    public const string SoundOffSprite = "soff";
    
    public const string PlayerUiHp = "PlayerUI/hp";

    // PlayerPrefs
    public const string Level = "Level";
    public const string Golds = "Golds";
    public const string LockedPref = "Locked";
    public const string UnlockedPref = "Unlocked";

    /// <summary>
    /// Upgrade rank key names; MaxLv holds the text "max" rather than a number.
    /// </summary>
    public const string PlayerHpRank = "PlayerHpRank";
    public const string PlayerSpeedRank = "PlayerSpeedRank";
    public const string PlayerPowerRank = "PlayerPowerRank";
    public const string MaxLv = "max";

    /// <summary>
    /// Sprite names for buy, use and in-use states, followed by per-colour purchase keys.
    /// </summary>
    public const string BuySprite = "buy";
    public const string UseSprite = "use";
    public const string UsingSprite = "using";
    public const string HasBuySkinRed = "HasBuySkinRed";
    public const string HasBuySkinYellow = "HasBuySkinYellow";
    public const string HasBuySkinBlack = "HasBuySkinBlack";

    public const string NowEqpSkin = "";
    public const string TargetFoodAmount = "TargetFoodAmount";
    public const string ClickSound = "click";
}

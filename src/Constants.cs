/// <summary>
/// Holds fixed game tables and string keys. The four arrays each have 25 entries, one per level,
/// for the target, gem reward, coin reward and unlock item quantity. The strings name sound
/// settings, external links, per-level played flags and badge flags.
/// </summary>
public static class Constants {
    /// <summary>
    /// Targets rise strictly from 10 to 70000. Indexing outside 0 to 24 throws
    /// IndexOutOfRangeException.
    /// </summary>
    public static int[] TARGET_FOR_EACH_LEVEL = new int[25] { 10, 50, 100, 175, 250, 500, 1050, 1500, 2514, 3745, 5826, 8460, 11694, 15577, 20155, 24648, 28550, 33150, 37235, 43469, 48105, 54735, 60322, 64500, 70000 };
    /// <summary>
    /// Every level awards one gem.
    /// </summary>
    public static int[] GEM_REWARD_FOR_EACH_LEVEL = new int[25] { 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1 };
    /// <summary>
    /// The first entry is 2500; the others rise by 60 from 100 to 1480.
    /// </summary>
    public static int[] COIN_REWARD_FOR_EACH_LEVEL = new int[25] { 2500, 100, 160, 220, 280, 340, 400, 460, 520, 580, 640, 700, 760, 820, 880, 940, 1000, 1060, 1120, 1180, 1240, 1300, 1360, 1420, 1480 };
    /// <summary>
    /// Quantities range from 1 to 4.
    /// </summary>
    public static int[] UNLOCK_ITEM_QUANTITY = new int[25] { 2, 3, 2, 2, 4, 2, 3, 3, 3, 2, 4, 1, 3, 1, 3, 2, 2, 3, 2, 2, 1, 2, 1, 2, 3 };

    //Sound Constants
    public static readonly string KEY_SOUND = "keysound";
    /// <summary>
    /// These are static readonly rather than const, so callers read the values from this class at
    /// run time instead of having them copied in when compiled.
    /// </summary>
    public static readonly string SFX_KEY_SOUND = "SfxKeySound";

    //Misc Constants
    public static readonly string RATE_APP_URL = "https://play.google.com/store/apps/details?id=com.examplestudio.game";
    public static readonly string MORE_APP_URL = "https://play.google.com/store/apps/developer?id=Example+Studio";
    public static readonly string PRIVACY_URL = "http://examplestudio.example/privacy.html";

    //Level Constants
    public static readonly string LEVEL_1_1_PLAYED = "Level1_1Played";
    /// <summary>
    /// Sixteen played flags are named by level and sublevel, and the levels do not all have the
    /// same number of sublevels.
    /// </summary>
    public static readonly string LEVEL_1_2_PLAYED = "Level1_2Played";
    public static readonly string LEVEL_1_3_PLAYED = "Level1_3Played";
    public static readonly string LEVEL_2_1_PLAYED = "Level2_1Played";
    public static readonly string LEVEL_3_1_PLAYED = "Level3_1Played";
    public static readonly string LEVEL_3_2_PLAYED = "Level3_2Played";
    public static readonly string LEVEL_3_3_PLAYED = "Level3_3Played";
    public static readonly string LEVEL_4_1_PLAYED = "Level4_1Played";
    public static readonly string LEVEL_4_2_PLAYED = "Level4_2Played";
    public static readonly string LEVEL_4_3_PLAYED = "Level4_3Played";
    public static readonly string LEVEL_5_1_PLAYED = "Level5_1Played";
    public static readonly string LEVEL_5_2_PLAYED = "Level5_2Played";
    public static readonly string LEVEL_6_1_PLAYED = "Level6_1Played";
    public static readonly string LEVEL_7_1_PLAYED = "Level7_1Played";
    public static readonly string LEVEL_7_2_PLAYED = "Level7_2Played";
    public static readonly string LEVEL_7_3_PLAYED = "Level7_3Played";

    //BadgeAlloted
    public static readonly string BADGE_1_ALLOT = "Badge_1_Allot";
    /// <summary>
    /// Four badge keys follow the same naming pattern.
    /// </summary>
    public static readonly string BADGE_2_ALLOT = "Badge_2_Allot";
    public static readonly string BADGE_3_ALLOT = "Badge_3_Allot";
    public static readonly string BADGE_4_ALLOT = "Badge_4_Allot";
}

/*
 * Holds shared constants: UI colors, leaderboard IDs, the 5-by-7 tile grid and its spacing, battle
 * timing, penguin animation prefixes, limits and camera layers. BattleMain builds and lays out the
 * grid from these values.
 */
using UnityEngine;

public class CommonConst
{
    /// <summary>
    /// 存放檔案中的 BLACK RGBA (Volumn.CS 中顏色轉換使用)
    /// 存放檔案中的 WHITE RGBA (Volumn.CS 中顏色轉換使用)
    /// 存放檔案中的 LIGHTBLUE RGBA (Volumn.CS 中顏色轉換使用)
    /// 存放檔案中的 DARKBLUE RGBA (Volumn.CS 中顏色轉換使用)
    /// </summary>
    public static Color32 COLOR_FOR_BLACK = new Color32(0, 0, 1, 255);
    public static Color32 COLOR_FOR_WHITE = new Color32(255, 255, 255, 255);
    public static Color32 COLOR_FOR_ACHIEVEMENT_BOARD_LIGHTBLUE = new Color32(147, 204, 238, 255);
    public static Color32 COLOR_FOR_ACHIEVEMENT_BOARD_DARKBLUE = new Color32(105, 169, 208, 255);
    public static Color32 COLOR_FOR_ACHIEVEMENT_BOARD_LIGHTYELLOW = new Color32(255, 248, 161, 255);
    public static Color32 COLOR_FOR_ACHIEVEMENT_BOARD_DARKYELLOW = new Color32(253, 243, 115, 255);
    public static Color32 COLOR_FOR_ACHIEVEMENT_RED = new Color32(255, 66, 66, 255);
    public static Color32 COLOR_FOR_ACHIEVEMENT_BLUE = new Color32(58, 67, 113, 255);
    public static Color32 COLOR_FOR_DARKBLUE = new Color32(42, 61, 74, 255);
    public static Color32 COLOR_FOR_LIGHTBLUE = new Color32(42, 61, 74, 72);

    public static string LEADERBOARD_IOS_HIGHSCORE_ID = "HighScore";
    public static string LEADERBOARD_IOS_HIGHLEVEL_ID = "HighLevel";
    public static string LEADERBOARD_IOS_TRASHCLEANUP_ID = "TrashCleanUp";
    public static string LEADERBOARD_IOS_FISHCATCH_ID = "FishCatch";
    public static string LEADERBOARD_IOS_PLAYGAME_ID = "PlayGames";


    /// <summary>
    /// WITHD is the tile count in each row (the inner list) and HEIGHT is the row count (the outer
    /// list). Tiles sit TILE_WITDH + TILE_OFFSET = 210 units apart.
    /// </summary>
    public const int TILE_MAP_WITHD = 5;
    public const int TILE_MAP_HEIGHT = 7;
    public const int TILE_OFFSET = 10;
    public const float TILE_WITDH = 200;
    public const float TILE_HIGHT = 200;

    /// <summary>
    /// BattleMain.Init creates this many enemies.
    /// </summary>
    public const int GAME_ENEMY_TOTAL = 7;
    public const int GAME_ENEMY_APPEARROUND = 7;
    /// <summary>
    /// The upper bound of AbstractStage.GameLastTime, which also starts at this value.
    /// </summary>
    public const float GAME_STAGE_TOTAL_TIME = 60f;
    public const float GAME_STAGE_UI_TIMELINE_WIDTH = 875;

    public const float TILE_ANIMATION_INTERVAL_TIME = 0.15f;
    /// <summary>
    /// Seconds each row removal waits in BattleMain before the next step.
    /// </summary>
    public const float DELETE_COLUMN_ANIMATION_INTERVAL_TIME = 1.5f;

    /// <summary>
    /// Passed to the battle background to pick the penguin animation: eat while rows clear, idle
    /// afterward.
    /// </summary>
    public const string PENGUIN_ACTION_PREFIX_IDLE = "idle";
    public const string PENGUIN_ACTION_PREFIX_EAT = "eat";
    public const string PENGUIN_ACTION_PREFIX_LOADING = "load";

    public const int GAME_SAVE_ITEM_LIMIT = 99;

    public const long RECOVER_ENERGY_TIME = 12000000000;
    public const int ENERGY_LIMIT = 10;
    

    public const int CAMERA_LAYER_UI_3 = 27;
    public const int CAMERA_LAYER_UI_2 = 25;
    public const int CAMERA_LAYER_UI_1 = 23;
    public const int CAMERA_LAYER_UI1 = 20;
    public const int CAMERA_LAYER_UI2 = 17;
    public const int CAMERA_LAYER_UIBG = 10;

}

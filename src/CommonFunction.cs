/*
 * Static helpers for a Unity tile game: neighbour and row or column lookups in a tile grid held as
 * a list of rows, weighted random choice and in-place shuffles, child GameObject search, enum
 * attribute lookup by reflection, logging wrappers, byte XOR, coordinate conversion, and parsing a
 * text map into a byte grid. The grid helpers all find a tile the same way: they scan rows 0 to
 * CommonConst.TILE_MAP_HEIGHT-1 for it by reference to get its row and column, then read the cells
 * next to it. CommonSearchFourSide and CommonSearchFourCornerSide are built on FindUpAndDown and
 * FindLeftAndRight. Nothing is kept between calls; every member is static and works only on its
 * arguments, Unity's random generator and the scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Linq;
using System.Reflection;
using UnityEngine;
using System.Security.Cryptography;
using System.Runtime.InteropServices;


/// <summary>
/// Derives from MonoBehaviour although every member is static; the base class supplies the print
/// and DestroyImmediate calls used by CommonReplaceTile.
/// </summary>
public class CommonFunction : MonoBehaviour {



    public static List<AbstractTile> CommonFindTileFourRound(List<AbstractTile> Tiles, AbstractTile Tile)
    {

        return null;
    }
    public static TileData GetTileData(int score, EnumState.enumTileType type)
    {

        return new TileData(score, type);
    }
    /// <summary>
    /// Weighted pick where RndRate[i] is the weight of TCollect[i]. Example with weights [1,3]:
    /// allpower is 4 and randpower is 0 to 3; 0 stops at i=0, while 1 to 3 only pass once counter
    /// reaches 4, so the odds are 1/4 and 3/4. Null lists or lists of different length give
    /// default(T).
    /// </summary>
    public static T CommonGetRandomOne<T>(List<T> TCollect, List<byte> RndRate)
    {
        if (TCollect == null || RndRate == null)
        {
            return default(T);
        }
        if (TCollect.Count != RndRate.Count)
        {
            return default(T);
        }

        int allpower = 0;

        for (int i = 0; i < RndRate.Count; i++)
        {
            allpower += RndRate[i];
        }

        // The int overload of Range excludes its maximum, so randpower is below allpower and some
        // slot always passes the counter > randpower test when allpower is above zero. If every
        // weight is 0, Range(0,0) gives 0, no slot passes, and selected stays 0, so the first item
        // is returned.
        int randpower = UnityEngine.Random.Range(0, allpower);

        int counter = 0;
        int selected = 0;
        for (int i = 0; i < RndRate.Count; i++)
        {
            counter += RndRate[i];
            if (counter > randpower)
            {
                selected = i;
                break;
            }

        }
        return TCollect[selected];
    }


    /// <summary>
    /// Swaps the tile component on OriginTile's GameObject from T to U and puts the new component
    /// into the grid slot the old one held. If OriginTile is not found in the grid, k and l stay 0
    /// and slot [0][0] is the one replaced.
    /// </summary>
    public static AbstractTile CommonReplaceTile<T, U>(List<List<AbstractTile>> Tiles, AbstractTile OriginTile, T OriginType, U NewType) where T : AbstractTile where U : AbstractTile
    {
        // With a null tile or type, the failure is printed and a new AbstractTile is returned
        // without touching the grid.
        if (OriginTile == null || OriginType == null)
        {
            print("交換格子有錯 : " + OriginTile + "  ,  " + OriginType);
            return new AbstractTile();
        }
        int k = 0, l = 0;
        for (int i = 0; i < CommonConst.TILE_MAP_HEIGHT; i++)
        {
            for (int j = 0; j < CommonConst.TILE_MAP_WITHD; j++)
            {
                if (Tiles[i][j] == OriginTile)
                {
                    k = i; l = j;
                    // This break leaves only the inner loop; the outer loop keeps scanning, but k
                    // and l change only on a match.
                    break;
                }
            }
        }
        // The tile data is read from OriginTile before its component is destroyed below, so the
        // new component starts with the same data; a GarbageTile then gets ChangeTile(0) on top of
        // it.
        U newTile = OriginTile.gameObject.AddComponent<U>();

        newTile.Init(OriginTile.GetTileData());

        newTile.ChangeTile(OriginTile.GetTileData());
        if (newTile is GarbageTile)
        {
            newTile.ChangeTile(0);
        }
        // DestroyImmediate removes the old component at once rather than at the end of the frame,
        // before the grid slot is overwritten.
        DestroyImmediate(OriginTile.GetComponent<T>());
        // Removing and then inserting at the same index keeps every other tile in the row at its
        // old position.
        Tiles[k].RemoveAt(l);
        Tiles[k].Insert(l, newTile);
        return Tiles[k][l];
    }
    /// <summary>
    /// Returns the grid's own row list, not a copy, so changes to the result change the grid. A
    /// tile in no row gives a new empty list.
    /// </summary>
    public static List<AbstractTile> CommonSearchRowOfTile(List<List<AbstractTile>> Tiles, AbstractTile Tile)
    {
        for (int i = 0; i < CommonConst.TILE_MAP_HEIGHT; i++)
        {
            if (Tiles[i].Contains(Tile))
            {
                return Tiles[i];
            }
        }
        return new List<AbstractTile>();
    }

    /// <summary>
    /// Builds a new list holding one cell from each row at the tile's column. If the tile is not
    /// found, Index stays 0 and column 0 is returned.
    /// </summary>
    public static List<AbstractTile> CommonSearchColumnOfTile(List<List<AbstractTile>> Tiles, AbstractTile Tile)
    {
        List<AbstractTile> TilesColumn = new List<AbstractTile>();
        int Index = 0;
        for (int i = 0; i < CommonConst.TILE_MAP_HEIGHT; i++)
        {
            if (Tiles[i].Contains(Tile))
            {
                Index = Tiles[i].IndexOf(Tile);
                break;
            }
        }

        for (int i = 0; i < CommonConst.TILE_MAP_HEIGHT; i++)
        {
            TilesColumn.Add(Tiles[i][Index]);
        }
        return TilesColumn;
    }

    /// <summary>
    /// Orthogonal neighbours, the vertical ones first. Cells past the grid edge are left out, so a
    /// corner tile gives 2 and an edge tile gives 3.
    /// </summary>
    public static List<AbstractTile> CommonSearchFourSide(List<List<AbstractTile>> Tiles, AbstractTile Tile)
    {
        List<AbstractTile> FourTiles = new List<AbstractTile>();
        FourTiles.AddRange(FindUpAndDown(Tiles, Tile));
        FourTiles.AddRange(FindLeftAndRight(Tiles, Tile));
        return FourTiles;
    }


    /// <summary>
    /// Diagonal neighbours, found by taking the left and right cells of each vertical neighbour.
    /// The row scan adds them once for each row that holds that neighbour, which is once when each
    /// tile object sits in the grid only once.
    /// </summary>
    public static List<AbstractTile> CommonSearchFourCornerSide(List<List<AbstractTile>> Tiles, AbstractTile Tile)
    {
        List<AbstractTile> FourTiles = new List<AbstractTile>();
        List<AbstractTile> UpAndDownTiles = FindUpAndDown(Tiles, Tile);
        for (int i = 0; i < UpAndDownTiles.Count; i++)
        {
            for (int j = 0; j < CommonConst.TILE_MAP_HEIGHT; j++)
            {
                if (Tiles[j].Contains(UpAndDownTiles[i]))
                {
                    FourTiles.AddRange(FindLeftAndRight(Tiles, UpAndDownTiles[i]));
                }
            }
        }
        return FourTiles;
    }
    /// <summary>
    /// Returns the cells at columns Index-1 and Index+1 of the tile's row, in column order. Looping
    /// over the row's real length means a column outside the row is never read.
    /// </summary>
    public static List<T> FindLeftAndRight<T>(List<List<T>> Tiles, T Tile) where T : AbstractTile
    {
        List<T> FourTiles = new List<T>();
        int Index = 0;
        int IndexRow = 0;
        for (int i = 0; i < CommonConst.TILE_MAP_HEIGHT; i++)
        {
            if (Tiles[i].Contains(Tile))
            {
                Index = Tiles[i].IndexOf(Tile);
                IndexRow = i;
                break;
            }
        }
        for (int j = 0; j < Tiles[IndexRow].Count; j++)
        {
            if (Mathf.Abs(j - Index) == 1)
            {
                FourTiles.Add(Tiles[IndexRow][j]);
            }
        }
        return FourTiles;
    }
    /// <summary>
    /// Returns the cells at rows IndexRow-1 and IndexRow+1 in the tile's column, the lower row
    /// index first. Unlike the left-and-right search, each of those rows must be long enough to
    /// hold column Index.
    /// </summary>
    public static List<T> FindUpAndDown<T>(List<List<T>> Tiles, T Tile)
    {
        List<T> FourTiles = new List<T>();
        int Index = 0;
        int IndexRow = 0;
        for (int i = 0; i < CommonConst.TILE_MAP_HEIGHT; i++)
        {
            if (Tiles[i].Contains(Tile))
            {
                Index = Tiles[i].IndexOf(Tile);
                IndexRow = i;
                break;
            }
        }
        for (int j = 0; j < CommonConst.TILE_MAP_HEIGHT; j++)
        {
            if (Mathf.Abs(j - IndexRow) == 1)
            {
                FourTiles.Add(Tiles[j][Index]);
            }
        }
        return FourTiles;
    }


    /// <summary>
    /// Returns the cell one row index higher (IndexRow+1) in the same column, or null when the tile
    /// is on the last row. Scanning every j, rather than indexing directly, means a row past the
    /// grid is simply never matched.
    /// </summary>
    public static T FindUpTile<T>(List<List<T>> Tiles, T Tile) where T : AbstractTile
    {
        T temp = null;
        int Index = 0;
        int IndexRow = 0;
        for (int i = 0; i < CommonConst.TILE_MAP_HEIGHT; i++)
        {
            if (Tiles[i].Contains(Tile))
            {
                Index = Tiles[i].IndexOf(Tile);
                IndexRow = i;
                break;
            }
        }
        for (int j = 0; j < CommonConst.TILE_MAP_HEIGHT; j++)
        {
            if ((IndexRow - j) == -1)
            {
                temp = Tiles[j][Index];
            }
        }
        return temp;
    }

    /// <summary>
    /// Returns the cell one row index lower (IndexRow-1) in the same column, or null when the tile
    /// is on row 0.
    /// </summary>
    public static T FindDownTile<T>(List<List<T>> Tiles, T Tile) where T : AbstractTile
    {
        T temp = null;
        int Index = 0;
        int IndexRow = 0;
        for (int i = 0; i < CommonConst.TILE_MAP_HEIGHT; i++)
        {
            if (Tiles[i].Contains(Tile))
            {
                Index = Tiles[i].IndexOf(Tile);
                IndexRow = i;
                break;
            }
        }
        for (int j = 0; j < CommonConst.TILE_MAP_HEIGHT; j++)
        {
            if ((IndexRow - j) == 1)
            {
                temp = Tiles[j][Index];
            }
        }
        return temp;
    }

    /// <summary>
    /// Returns the cell one column to the left (Index-1), or null when the tile is in column 0.
    /// </summary>
    public static T FindLeftTile<T>(List<List<T>> Tiles, T Tile) where T : AbstractTile
    {
        T temp = null;
        int Index = 0;
        int IndexRow = 0;
        for (int i = 0; i < CommonConst.TILE_MAP_HEIGHT; i++)
        {
            if (Tiles[i].Contains(Tile))
            {
                Index = Tiles[i].IndexOf(Tile);
                IndexRow = i;
                break;
            }
        }
        for (int j = 0; j < Tiles[IndexRow].Count; j++)
        {
            if ((Index - j) == 1)
            {
                temp = Tiles[IndexRow][j];
            }
        }
        return temp;
    }

    /// <summary>
    /// Returns the cell one column to the right (Index+1), or null when the tile is the last cell
    /// in its row.
    /// </summary>
    public static T FindRightTile<T>(List<List<T>> Tiles, T Tile) where T : AbstractTile
    {
        T temp = null;
        int Index = 0;
        int IndexRow = 0;
        for (int i = 0; i < CommonConst.TILE_MAP_HEIGHT; i++)
        {
            if (Tiles[i].Contains(Tile))
            {
                Index = Tiles[i].IndexOf(Tile);
                IndexRow = i;
                break;
            }
        }
        for (int j = 0; j < Tiles[IndexRow].Count; j++)
        {
            if ((Index - j) == -1)
            {
                temp = Tiles[IndexRow][j];
            }
        }
        return temp;
    }


    /// <summary>
    /// Picks one entry of the enum's value array with equal odds; Range excludes its maximum, so
    /// every index from 0 to Length-1 can come up.
    /// </summary>
    public static T CommonRandomEnumValue<T>()
    {
        var values = Enum.GetValues(typeof(T));
        return (T)values.GetValue(UnityEngine.Random.Range(0, values.Length));
    }
    
    /// <summary>
    /// Joins the folder and asset name with "/" and loads from a Resources folder; a missing asset
    /// gives null.
    /// </summary>
    public static GameObject LoadGameObject(string path, string modelname)
    {
        return (GameObject)Resources.Load(path + "/" + modelname);

    }
    #region Object
    /// <summary>
    /// Lists the root and its descendants, but only active ones, since GetComponentsInChildren is
    /// called without includeInactive. A GameObject's components come one after another in that
    /// result, so comparing with the last GameObject keeps one entry per object. Any exception,
    /// such as a null source, gives an empty array.
    /// </summary>
    public static GameObject[] GetGameObjectsInChildren(GameObject iSource)
    {
        try
        {
            Dictionary<int, GameObject> childrenGOs = new Dictionary<int, GameObject>();
            GameObject lastGO = null;
            var childrenCmps = iSource.GetComponentsInChildren<Component>();
            int k = 1;
            foreach (var cmp in childrenCmps)
            {
                if (lastGO == cmp.gameObject)
                {
                    continue;
                }

                lastGO = cmp.gameObject;
                childrenGOs.Add(k++, lastGO);
            }

            GameObject[] arr = new GameObject[childrenGOs.Count];
            int j = 0;
            foreach (GameObject go in childrenGOs.Values)
            {
                arr[j++] = go;
            }

            return arr;
        }
        catch
        {
            return new GameObject[] { };
        }
    }

    /// <summary>
    /// 依名稱找到子集中的GameObject
    /// <param name="parent">父層節點</param>
    /// <param name="searchName">要查找的物件名稱</param>
    /// </summary>
    public static GameObject FindInChildren(GameObject parent, string searchName)
    {
        // Returns the first object whose name matches exactly, and this can be the parent itself;
        // inactive children are never searched.
        GameObject tmp = null;
        if (parent == null) return tmp;
        GameObject[] list = GetGameObjectsInChildren(parent);
        foreach (GameObject item in list)
        {
            if (item.name == searchName)
            {
                tmp = item;
                break;
            }
        }

        return tmp;
    }
    /// <summary>
    /// Matches on the name of the GameObject that holds each T component, including the parent's
    /// own components, and returns the first match or null.
    /// </summary>
    public static T FindComponentInChildren<T>(GameObject parent, string searchName) where T : Component
    {
        if (parent == null) return null;
        var info = parent.GetComponentsInChildren<T>();
        for (int i = 0; i < info.Length; i++)
        {
            T targetInfo = info[i];
            if (targetInfo.name.Equals(searchName))
            {
                return targetInfo;
            }
        }



        return null;
    }

    /// <summary>
    /// 計算Enum遮罩容器中擁有幾個值
    /// 用來計算遮罩(FlagsAttribute)總共有幾個Enum內容物
    /// </summary>
    public static int CountBits(int value)
    {
        // Each pass clears the lowest set bit. For 11 (1011): 11&10=10, 10&9=8, 8&7=0, which is 3
        // passes. A negative value also counts its sign bit, so -1 gives 32.
        int count = 0;
        while (value != 0)
        {
            count++;
            value &= value - 1;
        }

        return count;
    }


    /// <summary>
    /// 驗證兩個浮點數是否相等
    /// 解決浮點數精度問題
    /// </summary>
    public static bool ValueEqual(float val, float val2)
    {
        // The tolerance is a fixed absolute gap, not one relative to size: 1.000001 and 1.000009
        // differ by 0.000008 and count as equal.
        float gap = System.Math.Abs(val - val2);
        if (gap < 0.00001f)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 使用每個channel有256bit分割的色彩派位方式設置Color
    /// </summary>
    public static Color Color256Bit(float r, float g, float b, float a)
    {
        // Maps 0–255 channel values onto Unity's 0–1 range, e.g. 255 gives 1 and 51 gives 0.2.
        return new Color(r / 255f, g / 255f, b / 255f, a / 255f);
    }


    #region Enum
    /// <summary>
    /// 可取得Enum自建property
    /// 建議使用if else避免NULL
    /// </summary>
    public static T RetrieveEnum<T>(System.Enum value)
    {
        // Finds the enum member by the name ToString produces, so only a value equal to one named
        // member has a field; field is used without a null check. Returns the first T attribute on
        // the member, or default(T).
        System.Type enumType = value.GetType();
        FieldInfo field = enumType.GetField(value.ToString());
        T[] att = field.GetCustomAttributes(typeof(T), false) as T[];
        if (att.Length > 0)
        {
            return att[0];
        }
        return default(T);
    }
    #endregion

    #endregion

    #region String

    /// <summary>
    /// 試著從name規則中取出id
    /// name規則為xxx_val
    /// 只認List中最後一個_號
    /// eg作魔術_1001_手
    /// </summary>
    public static bool TryGetIDFromName(string name, out int id)
    {
        // Only the text after the last '_' is parsed: "Tile_1001" gives 1001 and true,
        // "Tile_1001_a" gives false with id 0, and a name with no '_' is parsed as a whole.
        string[] values = name.Split('_');
        return int.TryParse(values[values.Length - 1], out id);
    }
    #endregion
    #region Log
    public static void DebugMsg(string msg)
    {
        Debug.Log(msg);
    }

    public static void DebugMsgFormat(string format, params System.Object[] args)
    {
        // string.Format runs before logging, so a placeholder index beyond args throws instead of
        // logging.
        Debug.Log(string.Format(format, args));
    }

    public static void DebugError(string errorMsg)
    {
        Debug.LogError(errorMsg);
    }

    public static void DebugErrorFormat(string format, params System.Object[] args)
    {
        Debug.LogError(string.Format(format, args));
    }

    public static void DebugWarning(string msg)
    {
        Debug.LogWarning(msg);
    }
    /// <summary>
    /// Each item from firstIndex on is written as "name[i] =", then its ToString on the next line,
    /// and the list ends with a line of asterisks. A null or empty list gives an empty string, and
    /// a firstIndex past the end gives only the asterisk line.
    /// </summary>
    public static string ListDataToString(System.Collections.IList dataList, string listName, int firstIndex = 0)
    {
        StringBuilder builder = new StringBuilder();
        if (dataList != null && dataList.Count > 0)
        {
            for (int i = firstIndex; i < dataList.Count; ++i)
            {
                builder.AppendFormat("{0}[{1}] =\n{2}\n", listName, i, dataList[i]);
            }
            builder.Append("********************************\n");
        }

        return builder.ToString();
    }
    #endregion
    #region Name
    /// <summary>
    /// 取得預設名稱, 提供給沒有指定名稱的物件使用
    /// </summary>
    public static string GetName<T>(string originalName)
    {
        // Only null or empty names are replaced. The namespace is cut at the last '.', so a type
        // "Game.Units.Hero" gives "HeroObject"; with no '.', LastIndexOf gives -1 and the full
        // name is kept.
        string finalName = originalName;
        if (string.IsNullOrEmpty(finalName))
        {
            string wholeClassName = typeof(T).ToString();
            finalName = string.Format("{0}Object", wholeClassName.Substring(wholeClassName.LastIndexOf('.') + 1));
        }
        return finalName;
    }
    #endregion

    #region Enum
    /// <summary>
    /// Like RetrieveEnum but checks for a missing field or no attribute, returning false with
    /// outAttr null in those cases.
    /// </summary>
    public static bool GetAttribute<T>(System.Enum value, out T outAttr) where T : System.Attribute
    {
        outAttr = null;
        System.Type enumType = value.GetType();
        FieldInfo field = enumType.GetField(value.ToString());
        if (field != null)
        {
            T[] att = field.GetCustomAttributes(typeof(T), false) as T[];
            if (att != null)
            {
                if (att.Length > 0)
                {
                    outAttr = att[0];
                    return true;
                }
            }
        }

        return false;
    }
    #endregion

    public static string GetProjectPath()
    {
        string ProjectPath = Directory.GetCurrentDirectory();

        if (!Application.isEditor)
        {
            return string.Empty;
        }

        // Outside the editor the result is empty. In the editor it is the working folder, which
        // the editor sets to the project's, ending in "/".
        if (!ProjectPath.EndsWith(Path.AltDirectorySeparatorChar.ToString()))
        {
            ProjectPath += Path.AltDirectorySeparatorChar;
        }

        return ProjectPath;
    }
    /// <summary>
    /// Appends the extension given by the EnumResourceConfig attribute on the kind's member unless
    /// the name already ends with it, so calling it twice still leaves a single extension.
    /// </summary>
    public static void RetrieveFileNameWithExt(ResourceFileKind type, ref string fileName)
    {
        if (fileName == null)
            return;

        EnumResourceConfig cfg = RetrieveEnum<EnumResourceConfig>(type);

        if (fileName.EndsWith(cfg.Extension))
        {
            return;
        }

        fileName = fileName + cfg.Extension;
    }

    /// <summary>
    /// XOR with the same code is its own inverse: 0x5A^0x0F is 0x55, and 0x55^0x0F gives back 0x5A.
    /// </summary>
    public static void XORByteArray(ref byte[] buf, byte code)
    {
        if (buf == null)
            return;

        for (int i = 0; i < buf.Length; ++i)
        {
            buf[i] = (byte)(buf[i] ^ code);
        }
    }

    /// <summary>
    /// Changes only the first size bytes; a size larger than the buffer throws before any byte is
    /// changed, and a size of 0 or less changes nothing.
    /// </summary>
    public static void XORByteArray(ref byte[] buf, byte code, int size)
    {
        if (buf == null)
            return;
        if (buf.Length < size)
            throw new IndexOutOfRangeException();

        for (int i = 0; i < size; ++i)
        {
            buf[i] = (byte)(buf[i] ^ code);
        }
    }

    /// <summary>
    /// ScreenPos => WorldPos
    /// </summary>
    public static Vector3 TransformPos(Vector3 transpos, string UICamPath = "UI Root/Camera")
    {
        // Both cameras are looked up by name on every call, and GameObject.Find sees only active
        // objects. WorldToScreenPoint puts the distance from the UI camera in z, and
        // ScreenToWorldPoint on the FX camera reuses it as depth before z is set to 0.
        Camera UiCam = GameObject.Find(UICamPath).GetComponent<Camera>();
        Camera FxCam = GameObject.Find("FXCamera").GetComponent<Camera>();
        Vector3 ScreenPosition = UiCam.WorldToScreenPoint(transpos);
        ScreenPosition = FxCam.ScreenToWorldPoint(ScreenPosition);
        ScreenPosition.z = 0;
        return ScreenPosition;
    }

    /// <summary>
    /// 轉換某座標到某座標為主的於該物件中的座標位置
    /// </summary>
    /// <param name="position">目標空間中的座標位置</param>
    /// <param name="parentA">座標轉換來源空間的父物件</param>
    /// <param name="parentB">座標轉換目標空間的父物件</param>
    /// <returns></returns>
    public static Vector3 TransformPointFromParentAToParentB(Vector3 position, Transform parentA, Transform parentB)
    {
        // A null parentA means position is already in world space, and a null parentB leaves the
        // result in world space. With unrotated, unscaled parents A at (1,0,0) and B at (0,2,0),
        // the point (0,0,0) in A is (1,0,0) in world space and (1,-2,0) in B.
        Vector3 result;

        if (parentA == null)
        {
            result = position;
        }
        else
        {
            result = parentA.TransformPoint(position);
        }

        if (parentB != null)
        {
            result = parentB.InverseTransformPoint(result);
        }

        return result;
    }


    public static void randArray<T>(ref T[] result)
    {
        int swapIndex = 0;
        if (result.Length <= 1)
            return;

        // Each pass swaps slot i with a random slot from i on, so every order is equally likely.
        for (int i = 0; i < result.Length - 1; ++i)
        {

            // Range excludes its maximum, so swapIndex runs from i to Length-1; slot i may keep
            // its own value, and the loop stops before the last slot because only one choice is
            // left there.
            swapIndex = UnityEngine.Random.Range(i, result.Length);
            T temp = result[i];
            result[i] = result[swapIndex];
            result[swapIndex] = temp;

        }

    }


    /// <summary>
    /// Same shuffle for List&lt;int&gt;; a call with a List&lt;int&gt; argument resolves to this
    /// overload rather than the generic one, since C# prefers the non-generic method when both fit
    /// equally well.
    /// </summary>
    public static void randList(ref List<int> result)
    {
        int swapIndex = 0;
        if (result.Count <= 1)
            return;

        for (int i = 0; i < result.Count - 1; ++i)
        {

            swapIndex = UnityEngine.Random.Range(i, result.Count);
            int temp = result[i];
            result[i] = result[swapIndex];
            result[swapIndex] = temp;

        }

    }

    /// <summary>
    /// Shuffles in place, taking each slot's value from a random slot between it and the end of the
    /// list.
    /// </summary>
    public static void randList<T>(ref List<T> result)
    {
        int swapIndex = 0;
        if (result.Count <= 1)
            return;

        for (int i = 0; i < result.Count - 1; ++i)
        {

            swapIndex = UnityEngine.Random.Range(i, result.Count);
            T temp = result[i];
            result[i] = result[swapIndex];
            result[swapIndex] = temp;

        }

    }

    #region AB Bundle Load
    /// <summary>
    /// Loads from a Resources folder and casts the result; a missing path gives null.
    /// </summary>
    public static Material LoadMaterialAsset(string path)
    {
        return (Material)Resources.Load(path);
    }

    public static Texture LoadTextureAsset(string path)
    {
        return (Texture)Resources.Load(path);
    }
    #endregion


    /// <summary>
    /// Integer version of Color256Bit: each channel is divided by 255.
    /// </summary>
    public static Color GetColor(int r, int g, int b, int a)
    {
        return new Color((float)r / 255, (float)g / 255, (float)b / 255, (float)a / 255);
    }

    public static byte[,] ParseMapInfo(string value)
    {
        //每行資料之間用@分開
        string[] rows = value.Split('@');
        //獲取行數
        int rowCount = rows.Length - 1;
        //獲取列數
        int columnCount = rows[0].Split(',').Length - 1;
        // The column count comes from the first row only, so every later row must have the same
        // number of cells.
        byte[,] resault = new byte[rowCount, columnCount];
        for (int i = 0; i < rowCount; i++)
        {
            //每行內資料之間用,分開
            string[] cells = rows[i].Split(',');
            for (int j = 0; j < cells.Length - 1; j++)
            {
                // byte.Parse throws on text that is not a whole number from 0 to 255.
                resault[i, j] = byte.Parse(cells[j]);
            }
        }
        return resault;
    }
}

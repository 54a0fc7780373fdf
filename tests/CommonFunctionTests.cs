// The rules and error paths of CommonFunction's public helpers.
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test calls TestScene.Start first, so every check runs on the scene that call prepares and
/// not on what an earlier test left behind.
/// </summary>
public class CommonFunctionTests
{
    [Fact]
    public void WeightedPickGivesDefaultForBadListsAndFollowsTheRates()
    {
        TestScene.Start();
        List<string> items = new List<string> { "a", "b", "c" };
        // A null item list, a null rate list and a rate list shorter than the items all give the
        // default of string, which is null.
        Assert.Null(CommonFunction.CommonGetRandomOne<string>(null, new List<byte> { 1, 1, 1 }));
        Assert.Null(CommonFunction.CommonGetRandomOne(items, null));
        Assert.Null(CommonFunction.CommonGetRandomOne(items, new List<byte> { 1, 1 }));
        // When every rate is zero the pick does not throw; it falls back to the first item.
        Assert.Equal("a", CommonFunction.CommonGetRandomOne(items, new List<byte> { 0, 0, 0 }));
        // The pick is random, so it is repeated twenty times; with only one nonzero rate it must
        // land on that item every time, here b with rate 5 and c with rate 200.
        for (int i = 0; i < 20; i++)
        {
            Assert.Equal("b", CommonFunction.CommonGetRandomOne(items, new List<byte> { 0, 5, 0 }));
            Assert.Equal("c", CommonFunction.CommonGetRandomOne(items, new List<byte> { 0, 0, 200 }));
        }
    }

    [Fact]
    public void BoardSearchesStopAtEdgesAndTreatATileOffTheBoardAsTheFirst()
    {
        TestScene.Start();
        // Clicking start and waiting 2.5 seconds reaches the battle, where BattleMain has built
        // its board of 7 rows of 5 tiles.
        Host.Run("UI001_Login.ClickToStart");
        Host.Wait(2.5f);
        List<List<AbstractTile>> t = BattleMain.Inst.Tiles;
        Assert.Equal(7, t.Count);
        Assert.All(t, row => Assert.Equal(5, row.Count));

        // The four sides come in the order: row below, row above, left, right. Row index grows
        // upward, as the corner checks show: FindUpTile of t[6][4] is null while FindDownTile
        // gives t[5][4].
        Assert.Equal(new[] { t[2][2], t[4][2], t[3][1], t[3][3] }, CommonFunction.CommonSearchFourSide(t, t[3][2]));
        // Diagonals come in the order lower-left, lower-right, upper-left, upper-right.
        Assert.Equal(new[] { t[2][1], t[2][3], t[4][1], t[4][3] }, CommonFunction.CommonSearchFourCornerSide(t, t[3][2]));
        Assert.Same(t[3], CommonFunction.CommonSearchRowOfTile(t, t[3][2]));
        // The column is listed from row 0 upward, one tile per row.
        Assert.Equal(new[] { t[0][2], t[1][2], t[2][2], t[3][2], t[4][2], t[5][2], t[6][2] }, CommonFunction.CommonSearchColumnOfTile(t, t[3][2]));

        // At the top-right corner t[6][4], missing neighbours are dropped, not padded with nulls,
        // which leaves two sides and one diagonal.
        Assert.Equal(new[] { t[5][4], t[6][3] }, CommonFunction.CommonSearchFourSide(t, t[6][4]));
        Assert.Equal(new[] { t[5][3] }, CommonFunction.CommonSearchFourCornerSide(t, t[6][4]));
        Assert.Null(CommonFunction.FindUpTile(t, t[6][4]));
        Assert.Null(CommonFunction.FindRightTile(t, t[6][4]));
        Assert.Same(t[5][4], CommonFunction.FindDownTile(t, t[6][4]));
        Assert.Same(t[6][3], CommonFunction.FindLeftTile(t, t[6][4]));
        // The bottom-left corner t[0][0] has no tile below it or to its left.
        Assert.Null(CommonFunction.FindDownTile(t, t[0][0]));
        Assert.Null(CommonFunction.FindLeftTile(t, t[0][0]));

        // A copy of a tile is not on the board, and the searches then act as if it sat at t[0][0]:
        // its up and right neighbours are t[1][0] and t[0][1], and its column starts at t[0][0],
        // yet its row search gives an empty list.
        AbstractTile off = UnityEngine.Object.Instantiate(t[3][2]);
        Assert.Equal(new[] { t[1][0], t[0][1] }, CommonFunction.CommonSearchFourSide(t, off));
        Assert.Same(t[1][0], CommonFunction.FindUpTile(t, off));
        Assert.Same(t[0][1], CommonFunction.FindRightTile(t, off));
        Assert.Same(t[0][0], CommonFunction.CommonSearchColumnOfTile(t, off)[0]);
        Assert.Empty(CommonFunction.CommonSearchRowOfTile(t, off));
    }

    [Fact]
    public void EnumAttributesAndFileNames()
    {
        TestScene.Start();
        // RetrieveEnum reads an attribute of the asked type from an enum value and works both as a
        // static call and as an extension method.
        Assert.Equal("achievementtable", CommonFunction.RetrieveEnum<EnumClassValue>(EnumDataTables.AchievementTable).FileName);
        Assert.Equal(".json", ResourceFileKind.JSONData.RetrieveEnum<EnumResourceConfig>().Extension);
        // Asking for an attribute type that the value does not carry gives null.
        Assert.Null(CommonFunction.RetrieveEnum<EnumClassValue>(ResourceFileKind.XMLData));

        EnumResourceConfig config;
        // GetAttribute reports success through its bool and fills the out value. An undefined
        // value such as 7 gives false and null, and a value whose attribute has a different type
        // also gives false.
        Assert.True(CommonFunction.GetAttribute(ResourceFileKind.XMLData, out config));
        Assert.Equal("xml/", config.Path);
        Assert.False(CommonFunction.GetAttribute((ResourceFileKind)7, out config));
        Assert.Null(config);
        EnumClassValue table;
        Assert.False(CommonFunction.GetAttribute(ResourceFileKind.JSONData, out table));

        // The extension is added only when the name does not already end with it, so a second call
        // still leaves a.json.
        string name = "a";
        CommonFunction.RetrieveFileNameWithExt(ResourceFileKind.JSONData, ref name);
        CommonFunction.RetrieveFileNameWithExt(ResourceFileKind.JSONData, ref name);
        Assert.Equal("a.json", name);
    }

    [Fact]
    public void NameBitColourAndListRules()
    {
        TestScene.Start();
        int id;
        // The id is the number after a single underscore, or the whole name when it is all digits;
        // a second underscore or a name with no digits fails.
        Assert.True(CommonFunction.TryGetIDFromName("magic_1001", out id));
        Assert.Equal(1001, id);
        Assert.True(CommonFunction.TryGetIDFromName("42", out id));
        Assert.Equal(42, id);
        Assert.False(CommonFunction.TryGetIDFromName("magic_1001_hand", out id));
        Assert.False(CommonFunction.TryGetIDFromName("magic", out id));

        // A null or empty name falls back to the type name followed by Object.
        Assert.Equal("CameraObject", CommonFunction.GetName<Camera>(""));
        Assert.Equal("CameraObject", CommonFunction.GetName<Camera>(null));
        Assert.Equal("cam", CommonFunction.GetName<Camera>("cam"));

        // Bits are counted on the two's-complement form, so -1 gives 32 and 0x103, binary 1 0000
        // 0011, gives 3.
        Assert.Equal(0, CommonFunction.CountBits(0));
        Assert.Equal(3, CommonFunction.CountBits(0x103));
        Assert.Equal(32, CommonFunction.CountBits(-1));
        // ValueEqual allows for float rounding such as 0.1 + 0.2, but not for a difference of
        // 0.0001.
        Assert.True(CommonFunction.ValueEqual(0.1f + 0.2f, 0.3f));
        Assert.False(CommonFunction.ValueEqual(1f, 1.0001f));

        // Both colour helpers take 0 to 255 channels in r, g, b, a order and divide by 255, so 51
        // becomes 0.2 and 102 becomes 0.4.
        foreach (Color color in new[] { CommonFunction.Color256Bit(255, 0, 51, 102), CommonFunction.GetColor(255, 0, 51, 102) })
        {
            Assert.Equal(new[] { 1f, 0f, 0.2f, 0.4f }, new[] { color.r, color.g, color.b, color.a });
        }

        List<int> list = new List<int> { 7, 8 };
        // Each item is written as name[index] =, then its value on its own line, and the text ends
        // with a row of 32 asterisks. A start index skips earlier items, and an empty or null list
        // gives an empty string.
        Assert.Equal("L[0] =\n7\nL[1] =\n8\n********************************\n", CommonFunction.ListDataToString(list, "L"));
        Assert.Equal("L[1] =\n8\n********************************\n", CommonFunction.ListDataToString(list, "L", 1));
        Assert.Equal(string.Empty, CommonFunction.ListDataToString(new List<int>(), "L"));
        Assert.Equal(string.Empty, CommonFunction.ListDataToString(null, "L"));
    }

    [Fact]
    public void XorAndMapParsing()
    {
        TestScene.Start();
        // Only the first count bytes are xored with the key: 1 ^ 0xFF = 0xFE, 2 ^ 0xFF = 0xFD, and
        // 3 stays as it is.
        byte[] buf = { 1, 2, 3 };
        CommonFunction.XORByteArray(ref buf, 0xFF, 2);
        Assert.Equal(new byte[] { 0xFE, 0xFD, 3 }, buf);
        byte[] same = buf;
        // A count past the array's end throws IndexOutOfRangeException and leaves the bytes as
        // they were.
        Assert.Throws<IndexOutOfRangeException>(() => CommonFunction.XORByteArray(ref same, 0xFF, 4));
        Assert.Equal(new byte[] { 0xFE, 0xFD, 3 }, buf);
        // With no count every byte is flipped: the first two go back to 1 and 2, and 3 becomes
        // 0xFC.
        CommonFunction.XORByteArray(ref buf, 0xFF);
        Assert.Equal(new byte[] { 1, 2, 0xFC }, buf);
        // A null array stays null, with or without a count, and nothing is thrown.
        byte[] none = null;
        CommonFunction.XORByteArray(ref none, 0xFF);
        CommonFunction.XORByteArray(ref none, 0xFF, 4);
        Assert.Null(none);

        // Rows are split on @ and values on commas. The trailing separators add no empty row or
        // cell, and the result is indexed as row, then column.
        byte[,] map = CommonFunction.ParseMapInfo("1,2,3,@4,5,6,@");
        Assert.Equal(new byte[,] { { 1, 2, 3 }, { 4, 5, 6 } }, map);
    }

    [Fact]
    public void ChildrenLookupsAndPointTransforms()
    {
        TestScene.Start();
        // Builds the chain Root > A > B, with a Camera on B, for the lookups.
        GameObject root = new GameObject("Root");
        GameObject a = new GameObject("A");
        GameObject b = new GameObject("B");
        a.transform.parent = root.transform;
        b.transform.parent = a.transform;
        Camera camera = b.AddComponent<Camera>();
        Assert.Same(b, CommonFunction.FindInChildren(root, "B"));
        // The search includes the root itself, and a null root gives null.
        Assert.Same(root, CommonFunction.FindInChildren(root, "Root"));
        Assert.Null(CommonFunction.FindInChildren(root, "C"));
        Assert.Null(CommonFunction.FindInChildren(null, "B"));
        Assert.Same(camera, CommonFunction.FindComponentInChildren<Camera>(root, "B"));
        // A named object that lacks the component gives null, not some other child's component.
        Assert.Null(CommonFunction.FindComponentInChildren<Camera>(root, "A"));
        Assert.Null(CommonFunction.FindComponentInChildren<Camera>(null, "B"));
        // Deactivating A hides B from the search, so only active objects are found.
        a.SetActive(false);
        Assert.Null(CommonFunction.FindInChildren(root, "B"));

        // The point goes from A's local space into world space, then into B's local space. With
        // positions only, (1,1) + (1,2) - (10,0) = (-8,3). A null parent counts as world space on
        // its side, which gives (-9,1), (2,3) or the point unchanged.
        root.transform.position = new Vector3(1f, 2f, 0f);
        a.transform.position = new Vector3(10f, 0f, 0f);
        Vector3 point = new Vector3(1f, 1f, 0f);
        Assert.Equal(new Vector3(-8f, 3f, 0f), CommonFunction.TransformPointFromParentAToParentB(point, root.transform, a.transform));
        Assert.Equal(new Vector3(-9f, 1f, 0f), CommonFunction.TransformPointFromParentAToParentB(point, null, a.transform));
        Assert.Equal(new Vector3(2f, 3f, 0f), CommonFunction.TransformPointFromParentAToParentB(point, root.transform, null));
        Assert.Equal(point, CommonFunction.TransformPointFromParentAToParentB(point, null, null));

        // The UI camera shows 1 unit as 360 px; FXCamera, moved by (10, 0) and showing 2 units as 360 px, maps that back.
        Assert.Equal(new Vector3(0.5f, -0.25f, 0f), CommonFunction.TransformPos(new Vector3(0.5f, -0.25f, 3f)));
        // After the move, the UI point (0.5,-0.25) is scaled by 2 to (1,-0.5) and shifted by
        // (10,0) to (11,-0.5). The z of 3 is dropped in both cases.
        Camera fx = GameObject.Find("FXCamera").GetComponent<Camera>();
        fx.transform.position = new Vector3(10f, 0f, 0f);
        fx.orthographicSize = 2f;
        Assert.Equal(new Vector3(11f, -0.5f, 0f), CommonFunction.TransformPos(new Vector3(0.5f, -0.25f, 3f)));
    }
}

/*
 * Checks the board rules on pieces built outside any scene: the hex neighbour order, the distance
 * grids that foxes and chicks fill in, the cell a hunter picks on a bare map, and how the number
 * displays lay out their digit prefabs. Each test makes its own objects and runs frames through
 * Engine.Frame. The assembly attribute runs tests one at a time, because the engine's component
 * list, PlayerPrefs and GameData are static and shared.
 */
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class RuleTests
{
    static string Points(int x, int y)
    {
        // The list holds Vector2 values, printed as x,y in the order GetPoints returns them.
        ArrayList points = new BaseObject().GetPoints(x, y);
        return string.Join(" ", points.Cast<Vector2>().Select(p => p.x + "," + p.y));
    }

    /// <summary>
    /// The SpriteRenderer is added before the piece itself.
    /// </summary>
    static T Piece<T>() where T : BaseObject
    {
        GameObject go = new GameObject(typeof(T).Name);
        go.AddComponent<SpriteRenderer>();
        return go.AddComponent<T>();
    }

    /// <summary>
    /// The map is indexed [y, x], as the tests write map[(int)v.y, (int)v.x].
    /// </summary>
    static Circle[,] Board()
    {
        Circle[,] map = new Circle[9, 9];
        foreach (int i in Enumerable.Range(0, 81))
        {
            map[i / 9, i % 9] = new Circle();
        }
        return map;
    }

    [Fact]
    public void HexNeighboursTakeTheDiagonalsRightOnEvenRowsAndLeftOnOddRowsInsideTheBoard()
    {
        // The order is right, up, left, down, then two diagonals. On even row 4 both diagonals lie
        // at x + 1 (5,5 and 5,3); on odd row 3 they lie at x - 1 (3,2 and 3,4). Cells off the
        // board are dropped, leaving 3 neighbours at 0,0 and 2 at 8,8.
        Assert.Equal("5,4 4,5 3,4 4,3 5,5 5,3", Points(4, 4));
        Assert.Equal("5,3 4,4 3,3 4,2 3,2 3,4", Points(4, 3));
        Assert.Equal("1,0 0,1 1,1", Points(0, 0));
        Assert.Equal("7,8 8,7", Points(8, 8));
        Assert.Equal("8,8 7,7 8,6 7,6 7,8", Points(8, 7));
    }

    [Fact]
    public void TheFoxRunsToTheNearestEdgeAroundWhatBlocksIt()
    {
        Fox fox = Piece<Fox>();
        fox.StunEffectPrefab = new GameObject("stun");
        Engine.Frame(0.02f);
        fox.UpdatePath();
        // For the fox, GamePath holds steps to the nearest edge: 0 on edge cells, 1 beside one,
        // and 4 at the centre 4,4.
        Assert.Equal((0, 0, 1, 3, 4), (fox.GamePath[0, 4], fox.GamePath[8, 2], fox.GamePath[1, 4], fox.GamePath[3, 3], fox.GamePath[4, 4]));

        Circle[,] map = Board();
        // GetMoveVector2 marks its chosen cell on the map with code 3 (map[3,5] is x 5, y 3), so
        // asking again gives the next choice, 5,5. With all six neighbours set to X there is no
        // move, and it returns -1,-1.
        Assert.Equal(new Vector2(5, 3), fox.GetMoveVector2(4, 4, map));
        Assert.Equal(3, map[3, 5].GetCount());
        Assert.Equal(new Vector2(5, 5), fox.GetMoveVector2(4, 4, map));
        foreach (Vector2 v in fox.GetPoints(4, 4))
        {
            map[(int)v.y, (int)v.x].SetCount((int)CircleEnum.X);
        }
        Assert.Equal(new Vector2(-1, -1), fox.GetMoveVector2(4, 4, map));
    }

    [Fact]
    public void HuntersStepAlongTheChicksDistanceGridAroundStones()
    {
        SmallChicken chick = Piece<SmallChicken>();
        Engine.Frame(0.02f);
        chick.SetXY(1, 1);
        chick.UpdatePath();
        // For a chick, GamePath counts steps from the chick at 1,1; for example 8,8 is 11 steps
        // away.
        Assert.Equal((0, 1, 1, 7, 11), (chick.GamePath[1, 1], chick.GamePath[2, 1], chick.GamePath[0, 2], chick.GamePath[0, 8], chick.GamePath[8, 8]));

        Circle[,] map = Board();
        // A hunter at 3,1 steps to 2,1, the neighbour nearest the chick. With a stone there it
        // goes to 2,2, which GetMoveCount puts 2 steps from the chick.
        Assert.Equal(new Vector2(2, 1), chick.GetMoveVector2(3, 1, map));
        map[1, 2].SetCount((int)CircleEnum.X);
        Assert.Equal(new Vector2(2, 2), chick.GetMoveVector2(3, 1, map));
        Assert.Equal(2, chick.GetMoveCount(new Vector2(2, 2)));
    }

    /// <summary>The prefab each character took and where it stands, for a display of width 1 at x = 0.</summary>
    static string Lay<T>(string text, System.Action<T, string> set, string before = null) where T : MonoBehaviour
    {
        // Each GameObject field gets an inactive prefab named after the field, with m_Num removed
        // or AltDigitPrefab turned into alt.
        T number = new GameObject("number").AddComponent<T>();
        foreach (FieldInfo field in typeof(T).GetFields().Where(f => f.FieldType == typeof(GameObject)))
        {
            GameObject prefab = new GameObject(field.Name.Replace("m_Num", "").Replace("AltDigitPrefab", "alt"));
            prefab.SetActive(false);
            field.SetValue(number, prefab);
        }
        // A width of 1 makes the printed x positions count in character widths.
        typeof(T).GetField("m_NumWidth").SetValue(number, 1f);
        // An earlier text, shown one frame ahead, lets a test check that setting new text replaces
        // the old pieces.
        if (before != null)
        {
            set(number, before);
        }
        Engine.Frame(0.02f);
        set(number, text);
        Engine.Frame(0.02f);
        Transform t = number.transform;
        return string.Join(" ", Enumerable.Range(0, t.childCount).Select(t.GetChild).Select(c => c.name.Replace("(Clone)", "") + "@" + c.position.x.ToString(CultureInfo.InvariantCulture)));
    }

    [Fact]
    public void NumberDisplaysTakeEachCharactersPrefabAndAlignTheRow()
    {
        // Letters take their own prefab (X, G). Num3 shows the slash with the prefab named 10.
        // Num4, after 12/5, shows 7/5 as 7, G and the alt digit 5, with only those three children
        // left.
        Assert.Equal("X@-1.5 3@-0.5", Lay<Num>("X3", (n, s) => n.SetText(s)));
        Assert.Equal("G@-1.5 2@-0.5", Lay<Num>("G2", (n, s) => n.SetText(s)));
        Assert.Equal("1@-0.75 2@0.25", Lay<Num2>("12", (n, s) => n.SetText2(s)));
        Assert.Equal("X@-1.5 3@-0.5", Lay<Num2>("X3", (n, s) => n.SetText(s)));
        Assert.Equal("0@-1.25 10@-0.25 5@0.75", Lay<Num3>("0/5", (n, s) => n.SetText2(s)));
        Assert.Equal("7@-2.5 G@-1.5 alt5@-0.5", Lay<Num4>("7/5", (n, s) => n.SetText(s), "12/5"));
        Assert.Equal("X@-1.5 2@-0.5", Lay<Num4>("X2", (n, s) => n.SetText(s)));
    }
}

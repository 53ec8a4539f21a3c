using System.Collections;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class RuleTests
{
    static string Points(int x, int y)
    {
        ArrayList points = new GameObject("piece").AddComponent<BaseObject>().GetPoints(x, y);
        return string.Join(" ", points.Cast<Vector2>().Select(p => p.x + "," + p.y));
    }

    [Fact]
    public void HexNeighboursTakeTheDiagonalsRightOnEvenRowsAndLeftOnOddRowsInsideTheBoard()
    {
        Assert.Equal("5,4 4,5 3,4 4,3 5,5 5,3", Points(4, 4));
        Assert.Equal("5,3 4,4 3,3 4,2 3,2 3,4", Points(4, 3));
        Assert.Equal("1,0 0,1 1,1", Points(0, 0));
        Assert.Equal("7,8 8,7", Points(8, 8));
        Assert.Equal("8,8 7,7 8,6 7,6 7,8", Points(8, 7));
    }
}

/*
 * Runs the LBT_Z_KJ_N draw-method plug-in straight against the host stub's static in-memory
 * drawing and checks the one solid it leaves behind: its eight corner points, its extended data
 * and its colour.
 */
using MainFormWithIterface;
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class DrawMethodTests
{
    Dictionary<string, string> s = new Dictionary<string, string> { ["color"] = "Red" };
    Dictionary<string, double> d = new Dictionary<string, double> { ["KJH1"] = 10, ["KJH2"] = 20, ["KJL1"] = 30, ["KJL2"] = 100,
        ["KJW1"] = 100, ["KJW2"] = 50, ["a"] = 30, ["北偏角"] = 0, ["x"] = 1, ["y"] = 2, ["z"] = 3 };

    void Draw()
    {
        // The drawing is a static dictionary that outlives a single test, so it is emptied before
        // each draw.
        CCreateObject.Drawing.Clear();
        var method = new DrawMethod_LBT_Z_KJ_N.DrawMethod_LBT_Z_KJ_N().DrawMethod();
        Assert.Contains("LBT_Z_KJ_N", method.id);
        method.drawMethod(s, d, new List<ulong>());
    }

    [Fact]
    public void DrawsTurnedMovedColouredSlabWithItsData()
    {
        Draw();
        var solid = Assert.Single(CCreateObject.Drawing.Values);
        Assert.Equal("-209.622 226.808 -7 -159.622 140.205 -7 -73.019 190.205 -7 -123.019 276.808 -7 "
            + "-209.622 226.808 -27 -159.622 140.205 -27 -73.019 190.205 -27 -123.019 276.808 -27",
            string.Join(" ", solid.Points.Select(p => $"{p.X:F3} {p.Y:F3} {p.Z}")));
        // The test expects every input in XData, with the string entries first and then the
        // numbers written by ToString, so 10 becomes "10".
        Assert.Equal(s.Concat(d.Select(p => new KeyValuePair<string, string>(p.Key, p.Value.ToString()))), solid.XData);
        Assert.Equal(new[] { 255, 0, 0 }, solid.Color);
    }

    [Fact]
    public void ThrowsWithoutColor()
    {
        s.Remove("color");
        // With no "color" entry, the draw is expected to fail with the exception that a Dictionary
        // indexer throws for a missing key.
        Assert.Throws<KeyNotFoundException>(() => Draw());
    }
}

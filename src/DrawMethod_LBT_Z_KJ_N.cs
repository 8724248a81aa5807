/*
 * Registers one drawing routine under the key "LBT_Z_KJ_N" that builds a four-sided solid from
 * string and number parameters. It lofts a solid between two closed four-point outlines stacked in
 * Z and deletes the outlines. It then rotates the solid about Z and moves it to (x, y, z). Finally
 * it stores every parameter on the solid as extended data and colours it.
 */
using Mrx.Plugin;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using static System.Math;

namespace DrawMethod_LBT_Z_KJ_N
{
    using MainFormWithIterface;

    public class DrawMethod_LBT_Z_KJ_N : IDrawMethod
    {
        public (string[] id, Action<Dictionary<string, string>, Dictionary<string, double>, List<ulong>> drawMethod) DrawMethod()
        {
            return (new string[] { "LBT_Z_KJ_N" }, (s, d, tempIds) =>
              {
                  //L型，直角型，上下T型通用
                  double kjh1 = d["KJH1"], kjh2 = d["KJH2"], kjl1 = d["KJL1"], kjl2 = d["KJL2"];
                  double kjw1 = d["KJW1"], kjw2 = d["KJW2"];
                  // Degrees become radians here, so an "a" of 90 gives PI/2, Sin(a) = 1, and l and
                  // w equal KJW1 and KJW2.
                  double a = d["a"] * PI / 180 ;
                  // With "a" at 90 degrees this reduces to 北偏角 alone, which is added to radians
                  // and so is read as radians.
                  double angle = d["北偏角"] + a - PI / 2;
                  // The widths are stretched by 1/Sin(a): KJW1 = 2 with "a" at 30 degrees gives l
                  // = 4.
                  double l = kjw1 / Sin(a), w = kjw2 / Sin(a);
                  double x = d["x"], y = d["y"], z = d["z"];
                  // The top outline spans x from -(l+w) to -l and y from -(KJL2-KJL1) to KJL1, so
                  // its y length is KJL2; it sits at z = -KJH1.
                  Point[] pStart = new Point[] { new Point(-1 * (l + w), -1 * (kjl2 - kjl1), -kjh1), new Point(-1 * (l), -1 * (kjl2 - kjl1), -kjh1),
                      new Point(-1 * (l), kjl1, -kjh1), new Point(-1 * (l + w), kjl1,-kjh1) };
                  // This is the same rectangle lowered by KJH2, so the lofted solid is KJH2 tall.
                  Point[] pEnd = new Point[] { new Point(-1 * (l + w), -1 * (kjl2 - kjl1), -kjh1 - kjh2), new Point(-1 * (l), -1 * (kjl2 - kjl1), -kjh1 - kjh2),
                      new Point(-1 * (l), kjl1, -kjh1 - kjh2), new Point(-1 * (l + w), kjl1,-kjh1 - kjh2) };
                  //进行放样板材
                  ulong id1 = CCreateObject.CreatePline(ref pStart[0], pStart.Length, true);
                  ulong id2 = CCreateObject.CreatePline(ref pEnd[0], pEnd.Length, true);
                  ulong[] ids = new ulong[] { id1, id2 };
                  // The first id is passed by ref along with a count, so the profile ids must stay
                  // contiguous in one array.
                  ulong id = CCreateObject.LoftSolid(ref ids[0], ids.Length);
                  foreach (ulong item in ids)
                  {
                      // Only the solid is kept, so the two profile polylines are removed once the
                      // loft exists.
                      CCreateObject.ObjectDelete(item);
                  }
                  //绕Z轴旋转
                  CCreateObject.ObjectTransform_Z(id, angle);
                  //进行移动到对应的地方.
                  CCreateObject.ObjectMove(id, new Point(), new Point(x, y, z));
                  //添加数据
                  foreach (var item in s)
                  {
                      Tools.AddXData(id, item.Key, item.Value);
                  }
                  foreach (var item in d)
                  {
                      // Numbers are stored as text through ToString.
                      Tools.AddXData(id, item.Key, item.Value.ToString());
                  }
                  // s must contain "color", or the dictionary lookup throws; the converter accepts
                  // colour names or hex forms.
                  var color = (Color)new System.Web.UI.WebControls.WebColorConverter().ConvertFromString(s["color"]);
                  Tools.SetObjectColor(id, color.R, color.G, color.B);
              });
        }
    }
}

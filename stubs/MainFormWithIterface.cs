// Stand-in for the CAD host program: it keeps the drawing in memory and runs a draw-method plug-in.
using Mrx.Plugin;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Mrx.Plugin
{
    public interface IDrawMethod
    {
        (string[] id, Action<Dictionary<string, string>, Dictionary<string, double>, List<ulong>> drawMethod) DrawMethod();
    }
}

namespace MainFormWithIterface
{
    public struct Point
    {
        public double X, Y, Z;

        public Point(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }
    }

    public class DrawingObject
    {
        public IEnumerable<Point> Points;
        public Dictionary<string, string> XData = new Dictionary<string, string>();
        public int[] Color;
    }

    public static class CCreateObject
    {
        public static Dictionary<ulong, DrawingObject> Drawing = new Dictionary<ulong, DrawingObject>();
        static ulong lastId;

        static ulong Add(IEnumerable<Point> points)
        {
            Drawing[++lastId] = new DrawingObject { Points = points.ToArray() };
            return lastId;
        }

        static unsafe T[] Read<T>(ref T first, int count) where T : unmanaged
        {
            var items = new T[count];
            fixed (T* p = &first)
            {
                for (int i = 0; i < count; i++)
                {
                    items[i] = p[i];
                }
            }
            return items;
        }

        public static ulong CreatePline(ref Point first, int count, bool closed)
        {
            return Add(Read(ref first, count));
        }

        public static ulong LoftSolid(ref ulong first, int count)
        {
            return Add(Read(ref first, count).SelectMany(id => Drawing[id].Points));
        }

        public static void ObjectDelete(ulong id)
        {
            Drawing.Remove(id);
        }

        public static void ObjectTransform_Z(ulong id, double angle)
        {
            double cos = Math.Cos(angle), sin = Math.Sin(angle);
            Drawing[id].Points = Drawing[id].Points.Select(p => new Point(p.X * cos - p.Y * sin, p.X * sin + p.Y * cos, p.Z)).ToArray();
        }

        public static void ObjectMove(ulong id, Point from, Point to)
        {
            Drawing[id].Points = Drawing[id].Points.Select(p => new Point(p.X + to.X - from.X, p.Y + to.Y - from.Y, p.Z + to.Z - from.Z)).ToArray();
        }
    }

    public static class Tools
    {
        public static void AddXData(ulong id, string key, string value)
        {
            CCreateObject.Drawing[id].XData[key] = value;
        }

        public static void SetObjectColor(ulong id, int r, int g, int b)
        {
            CCreateObject.Drawing[id].Color = new[] { r, g, b };
        }
    }

    public static class Program
    {
        public static void Main(string[] args)
        {
            var s = new Dictionary<string, string>();
            var d = new Dictionary<string, double>();
            foreach (var pair in args.Skip(2).Select(arg => arg.Split(new[] { '=' }, 2)))
            {
                if (double.TryParse(pair[1], out double value))
                {
                    d[pair[0]] = value;
                }
                else
                {
                    s[pair[0]] = pair[1];
                }
            }
            try
            {
                foreach (var type in Assembly.LoadFrom(args[0]).GetTypes().Where(typeof(IDrawMethod).IsAssignableFrom))
                {
                    var method = ((IDrawMethod)Activator.CreateInstance(type)).DrawMethod();
                    if (method.id.Contains(args[1]))
                    {
                        method.drawMethod(s, d, new List<ulong>());
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
            foreach (var item in CCreateObject.Drawing.Values)
            {
                Console.WriteLine("color " + string.Join(",", item.Color ?? new int[0]));
                Console.WriteLine(string.Join("\n", item.Points.Select(p => $"{p.X} {p.Y} {p.Z}").Concat(item.XData.Select(x => x.Key + "=" + x.Value))));
            }
        }
    }
}

using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using LANNOLOR.Chart.Map.ResultMapViewThinkgeo;
using LANNOLOR.Chart.Map.ResultMapWithToc;
using LANNOLOR.ResultPresenter.ResultDataService.Interface;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Shared set-up: result files on disk, the control with results shown, and ways to drive its UI.
    /// </summary>
    internal static class TestData
    {
        /// <summary>
        /// Three times, two nodes with two quantities, one reach with one.
        /// </summary>
        internal const string Sample = "# test file\n"
            + "TIMES;2026-01-01 00:00;2026-01-01 01:00;2026-01-01 02:00\n"
            + "ELEMENT;Node;N1;0 0\nELEMENT;Node;N2;100 100\nELEMENT;Reach;R1;0 0;100 100\n"
            + "SERIES;Node;WaterLevel;N1;1;2;3\nSERIES;Node;WaterLevel;N2;3;2;1\n"
            + "SERIES;Node;Flooding;N1;0;0.5;1\nSERIES;Node;Flooding;N2;0;0;0\n"
            + "SERIES;Reach;Discharge;R1;5;6;7\n";

        /// <summary>
        /// A folder of this run for the files the tests write.
        /// </summary>
        internal static readonly string Folder = Directory.CreateDirectory(
            Path.Combine(Path.GetTempPath(), "rmtoc-" + Guid.NewGuid().ToString("N"))).FullName;

        internal static string Write(string name, string text)
        {
            var path = Path.Combine(Folder, name);
            File.WriteAllText(path, text);
            return path;
        }

        internal static TsFileProperties Open(string text = Sample)
        {
            return ResultContainer.Instance.Open(Write(Guid.NewGuid().ToString("N") + ".res", text));
        }

        internal static ResultMapLayer Item(TsFileProperties file, string quantity)
        {
            var itemSet = file.DataTypesContained.Keys.First(k => k.Q.EumQuantity.Item == quantity);
            return new ResultMapLayer { File = file, Type = itemSet, SourceId = file.SourceId };
        }

        /// <summary>
        /// A control showing the given quantities of the file, the last one on top.
        /// </summary>
        internal static ResultMapWithTocControl Control(TsFileProperties file, params string[] quantities)
        {
            AnimateService.Instance.CurrentAnimateInfo = null;
            var control = new ResultMapWithTocControl();
            foreach (var quantity in quantities)
            {
                control.DisplayResult(Item(file, quantity));
            }
            return control;
        }

        internal static T Find<T>(Control root, string name) where T : Control
        {
            return (T)root.Controls.Find(name, true).Single();
        }

        internal static TreeView Tree(Control control)
        {
            return Find<TreeView>(control, "treeView");
        }

        /// <summary>
        /// Runs a protected member of a control, as its user action would.
        /// </summary>
        internal static void Raise(Control control, string method, EventArgs args)
        {
            control.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { args.GetType() }, null)
                .Invoke(control, new object[] { args });
        }

        /// <summary>
        /// Acts on the next modal dialog once it is open.
        /// </summary>
        internal static void OnDialog(Action<Form> act)
        {
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                var form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal);
                if (form != null)
                {
                    timer.Stop();
                    act(form);
                }
            };
            timer.Start();
        }

        internal static Bitmap Render(Control control)
        {
            var bitmap = new Bitmap(control.Width, control.Height);
            control.DrawToBitmap(bitmap, new Rectangle(0, 0, control.Width, control.Height));
            return bitmap;
        }

        /// <summary>
        /// Where the colour is drawn, or null when it is not.
        /// </summary>
        internal static Point? Spot(Bitmap bitmap, Color color)
        {
            for (var y = 0; y < bitmap.Height; y++)
            {
                for (var x = 0; x < bitmap.Width; x++)
                {
                    if ((bitmap.GetPixel(x, y).ToArgb() & 0xFFFFFF) == (color.ToArgb() & 0xFFFFFF))
                    {
                        return new Point(x, y);
                    }
                }
            }
            return null;
        }
    }
}

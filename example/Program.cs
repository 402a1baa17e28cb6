/*
 * Hosts the result map control in a window, opens every path given on the command line or dropped
 * on the map, and adds one map layer per item set found in each file. A timer then plays the time
 * steps: `TogglePlay` creates the shared `AnimateInfo` before the timer starts, because `Step`
 * reads it without a null check. `Step` advances `StepNo1` modulo `_stepCount`, which is the
 * largest time count among the opened files.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using LANNOLOR.Chart.Map.ResultMapViewThinkgeo;
using LANNOLOR.Chart.Map.ResultMapWithToc;
using LANNOLOR.ResultPresenter.ResultDataService.Interface;

namespace Example
{
    /// <summary>
    /// A host form: opens result files, shows each item set and plays the time steps.
    /// </summary>
    public class MainForm : Form
    {
        private readonly ResultMapWithTocControl _control = new ResultMapWithTocControl { Dock = DockStyle.Fill };
        /// <summary>
        /// Each tick calls `Step`, so the map advances one time step every half second while
        /// playing.
        /// </summary>
        private readonly Timer _timer = new Timer { Interval = 500 };
        /// <summary>
        /// Stays 0 until a file opens; `TogglePlay` refuses to start at 0, which keeps the modulo
        /// in `Step` from dividing by zero.
        /// </summary>
        private int _stepCount;

        /// <summary>
        /// Initializes a new instance of the <see cref="MainForm"/> class and opens the files.
        /// </summary>
        public MainForm(string[] files)
        {
            Text = "Result map";
            Size = new Size(1100, 650);
            var play = new Button { Text = "Play / Pause", Dock = DockStyle.Top };
            play.Click += (s, e) => TogglePlay();
            // The Fill map is added before the Top button so that the button takes its strip first
            // and the map fills the rest.
            Controls.Add(_control);
            Controls.Add(play);
            _timer.Tick += (s, e) => Step();
            _control.OnAddItem += (s, entry) => Text = "Result map - " + entry.Title;
            _control.OnDroppedObject += (s, e) =>
            {
                // `GetData` yields null when the drop holds no file list, and the null fallback
                // below then opens nothing.
                var paths = e.Data.GetData(DataFormats.FileDrop) as string[];
                foreach (var path in paths ?? new string[0])
                {
                    Open(path);
                }
            };
            foreach (var file in files)
            {
                Open(file);
            }
        }

        private void Open(string path)
        {
            try
            {
                var file = ResultContainer.Instance.Open(path);
                // Keeps the longest time axis: after opening files with 10 and 24 times,
                // `_stepCount` is 24.
                _stepCount = Math.Max(_stepCount, ResultContainer.Instance.ResultFiles.GetResultFile(file.SourceId).Times.Count);
                foreach (var itemSet in file.DataTypesContained.Keys)
                {
                    _control.DisplayResult(new ResultMapLayer { File = file, Type = itemSet, SourceId = file.SourceId });
                }
            }
            catch (Exception exc)
            {
                // Any failure, such as a missing file or a bad record, is reported here and does
                // not stop the remaining paths from opening.
                MessageBox.Show(exc.Message, "Open result file");
            }
        }

        private void TogglePlay()
        {
            if (_timer.Enabled)
            {
                _timer.Stop();
                _control.HandleAnimateStateChange(AnimateState.Paused);
                return;
            }
            // Nothing has been loaded yet, so there are no steps to play.
            if (_stepCount == 0)
            {
                return;
            }
            // An existing `AnimateInfo` is kept, so resuming continues from the step shown when
            // paused.
            if (AnimateService.Instance.CurrentAnimateInfo == null)
            {
                AnimateService.Instance.CurrentAnimateInfo = new AnimateInfo();
            }
            _control.HandleAnimateStateChange(AnimateState.Running);
            _timer.Start();
        }

        private void Step()
        {
            var info = AnimateService.Instance.CurrentAnimateInfo;
            // Wraps around: with 24 steps, step 23 is followed by step 0.
            info.StepNo1 = (info.StepNo1 + 1) % _stepCount;
            _control.UpdateAnimationResult(info);
        }

        /// <summary>
        /// Windows Forms and file drag-and-drop need a single-threaded apartment.
        /// </summary>
        [STAThread]
        private static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.Run(new MainForm(args));
        }
    }
}

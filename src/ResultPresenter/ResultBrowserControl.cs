using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using LANNOLOR.ResultPresenter.ResultDataService.Interface;
using LANNOLOR.ResultPresenter.ResultTocControl.Interface;

namespace LANNOLOR.ResultPresenter.ResultBrowser
{
    /// <summary>
    /// Shows time series as a table: one row per time, one column per series.
    /// </summary>
    public class ResultBrowserControl : UserControl
    {
        private readonly DataGridView _grid = new DataGridView
        {
            Name = "dataGridView",
            Dock = DockStyle.Fill,
            ReadOnly = true,
            AllowUserToAddRows = false,
            AllowUserToDeleteRows = false,
            MultiSelect = false,
            SelectionMode = DataGridViewSelectionMode.FullRowSelect
        };

        /// <summary>
        /// Initializes a new instance of the <see cref="ResultBrowserControl"/> class.
        /// </summary>
        public ResultBrowserControl()
        {
            Controls.Add(_grid);
        }

        /// <summary>
        /// Shows the series of the given ids over the times of the first id's file.
        /// </summary>
        public void MapView_DisplayTsData(object sender, NewTsPlotArgs e)
        {
            ClearDataGrid();
            if (e.TsIds.Count == 0)
            {
                return;
            }

            var files = ResultContainer.Instance.ResultFiles;
            AddColumn("Time").DefaultCellStyle.Format = "yyyy-MM-dd HH:mm";
            var series = new List<ResultSeries>();
            foreach (var id in e.TsIds)
            {
                AddColumn(id.EId + " " + id.TsItemType.Q.EumQuantity.Item);
                series.Add(files.GetResultFile(id.DsId)?.GetSeries(id.TsItemType).FirstOrDefault(s => s.ElementId == id.EId));
            }

            var times = files.GetResultFile(e.TsIds[0].DsId).Times;
            for (int i = 0; i < times.Count; i++)
            {
                var row = new object[series.Count + 1];
                row[0] = times[i];
                for (int j = 0; j < series.Count; j++)
                {
                    if (series[j] != null && i < series[j].Values.Length)
                    {
                        row[j + 1] = series[j].Values[i];
                    }
                }

                _grid.Rows.Add(row);
            }
        }

        /// <summary>
        /// Removes all rows and columns.
        /// </summary>
        public void ClearDataGrid()
        {
            _grid.Rows.Clear();
            _grid.Columns.Clear();
        }

        /// <summary>
        /// Selects the row of the time step shown and scrolls it into view.
        /// </summary>
        public void UpdateAnimationResult(AnimateInfo aInfo)
        {
            if (aInfo == null || aInfo.StepNo1 < 0 || aInfo.StepNo1 >= _grid.Rows.Count)
            {
                return;
            }

            _grid.ClearSelection();
            _grid.CurrentCell = _grid.Rows[aInfo.StepNo1].Cells[0];
            _grid.Rows[aInfo.StepNo1].Selected = true;
        }

        /// <summary>
        /// Locks the grid while the animation runs.
        /// </summary>
        public void UpdateAnimationState(AnimateState state)
        {
            _grid.Enabled = state != AnimateState.Running;
        }

        private DataGridViewColumn AddColumn(string header)
        {
            var column = _grid.Columns[_grid.Columns.Add("c" + _grid.Columns.Count, header)];
            column.SortMode = DataGridViewColumnSortMode.NotSortable;
            return column;
        }
    }
}

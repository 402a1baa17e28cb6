/*
 * Shows a modal dialog where the user picks a background layer category, a file and, depending on
 * the category, an image extent or an item number. SupportedLayerType fills the category list and
 * must run before the dialog is shown, because the field updates and the result both read the
 * selected index. Changing the category or the world-file box runs UpdateFields, which shows only
 * the rows that category needs. On OK the fields are built into a fresh settings object, and its
 * Validation decides whether the dialog closes with OK or shows the message in red.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using LANNOLOR.MapSuite.UserControls.Symbology.Data;
using LANNOLOR.MapSuite.UserControls.Symbology.Data.Interface;

namespace LANNOLOR.MapSuite.UserControls.Symbology
{
    /// <summary>
    /// Dialog that asks for the category, file and placement of a background layer.
    /// </summary>
    public class AddLayerForm : Form
    {
        /// <summary>
        /// Both arrays are indexed by the CustomerLayerCatogary value, so their order must follow
        /// the enum: shape, raster image, chart raster.
        /// </summary>
        private static readonly string[] _texts = { "Shape file", "Raster image", "Chart raster" };
        /// <summary>
        /// Each filter ends with a bar so the all-files filter can be appended; the chart raster
        /// entry is empty, which leaves only all files.
        /// </summary>
        private static readonly string[] _filters =
        {
            "Shape files (*.shp)|*.shp|",
            "Images (*.bmp;*.gif;*.jpg;*.png;*.tif)|*.bmp;*.gif;*.jpg;*.jpeg;*.png;*.tif;*.tiff|",
            ""
        };

        private readonly List<CustomerLayerCatogary> _types = new List<CustomerLayerCatogary>();
        private readonly ComboBox _category = new ComboBox { Name = "comboBoxCategory", DropDownStyle = ComboBoxStyle.DropDownList, Width = 240 };
        private readonly TextBox _file = new TextBox { Name = "textBoxFileName", Width = 200 };
        private readonly CheckBox _worldFile = new CheckBox { Name = "checkBoxUseWorldFile", Text = "Use world file", AutoSize = true };
        /// <summary>
        /// The maximum of int.MaxValue keeps the later cast to int in range.
        /// </summary>
        private readonly NumericUpDown _itemNo = new NumericUpDown { Name = "numericItemNo", Maximum = int.MaxValue, Value = 1, Width = 240 };
        private readonly NumericUpDown[] _extent = new NumericUpDown[4];
        /// <summary>
        /// Holds the world-file row and then one row per extent corner, so all five rows show or
        /// hide together.
        /// </summary>
        private readonly Control[] _imageRows = new Control[5];
        private readonly Control _itemRow;
        private readonly Label _message = new Label { Name = "labelMessage", ForeColor = Color.Red, Size = new Size(370, 30) };

        /// <summary>
        /// Initializes a new instance of the <see cref="AddLayerForm"/> class.
        /// </summary>
        public AddLayerForm()
        {
            Text = "Add background layer";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(390, 320);
            var browse = new Button { Name = "buttonBrowse", Text = "...", Width = 34 };
            browse.Click += Browse_Click;
            var ok = new Button { Name = "buttonOK", Text = "OK" };
            ok.Click += Ok_Click;
            var cancel = new Button { Name = "buttonCancel", Text = "Cancel", DialogResult = DialogResult.Cancel };
            AcceptButton = ok;
            CancelButton = cancel;
            var flow = new FlowLayoutPanel
            {
                Name = "flowLayoutPanel", Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown,
                WrapContents = false, Padding = new Padding(6)
            };
            flow.Controls.Add(Row("Category", _category));
            flow.Controls.Add(Row("File", _file, browse));
            // The world-file row has a blank label, so the checkbox lines up with the other
            // fields.
            _imageRows[0] = Row(string.Empty, _worldFile);
            string[] names = { "LowerLeftX", "LowerLeftY", "UpperRightX", "UpperRightY" };
            string[] texts = { "Lower-left X", "Lower-left Y", "Upper-right X", "Upper-right Y" };
            for (var i = 0; i < 4; i++)
            {
                _extent[i] = new NumericUpDown
                {
                    Name = "numeric" + names[i], DecimalPlaces = 6, Minimum = -1e12m, Maximum = 1e12m, Width = 240
                };
                _imageRows[i + 1] = Row(texts[i], _extent[i]);
            }
            flow.Controls.AddRange(_imageRows);
            _itemRow = Row("Item number", _itemNo);
            flow.Controls.Add(_itemRow);
            flow.Controls.Add(_message);
            flow.Controls.Add(Row(string.Empty, ok, cancel));
            Controls.Add(flow);
            // Hooked last, so UpdateFields first runs when SupportedLayerType selects an entry and
            // not while the rows are still being built.
            _category.SelectedIndexChanged += (s, e) => UpdateFields();
            _worldFile.CheckedChanged += (s, e) => UpdateFields();
        }

        /// <summary>
        /// Gets the chosen layer category.
        /// </summary>
        public CustomerLayerCatogary CatogaryType
        {
            // Throws while nothing is selected, because SelectedIndex is then -1;
            // SupportedLayerType sets a selection.
            get { return _types[_category.SelectedIndex]; }
        }

        /// <summary>
        /// Gets the settings of the chosen category, filled from the fields.
        /// </summary>
        public ISymbologyUIControlData SymbologySetting
        {
            get
            {
                // A new object is built on every read, so it reflects the fields at that moment;
                // the extent values are copied even when the world file is used.
                switch (CatogaryType)
                {
                    case CustomerLayerCatogary.RasterImageLayer:
                        return new ImageLayerSymbology
                        {
                            FileName = _file.Text,
                            UseWorldFile = _worldFile.Checked,
                            LowerLeftX = (double)_extent[0].Value,
                            LowerLeftY = (double)_extent[1].Value,
                            UpperRightX = (double)_extent[2].Value,
                            UpperRightY = (double)_extent[3].Value
                        };
                    case CustomerLayerCatogary.MikeZeroChartRasterLayer:
                        return new MzChartRasterSymbology { FileName = _file.Text, ItemNo = (int)_itemNo.Value };
                    default:
                        return new FeatureFileLayerSymbology { FileName = _file.Text };
                }
            }
        }

        /// <summary>
        /// Fills the category choice with the given categories and selects the first.
        /// </summary>
        public void SupportedLayerType(params CustomerLayerCatogary[] types)
        {
            _types.Clear();
            _types.AddRange(types);
            _category.Items.Clear();
            foreach (var type in types)
            {
                // The text is looked up by the enum value, not by list position, so a list holding
                // only RasterImageLayer still shows "Raster image".
                _category.Items.Add(_texts[(int)type]);
            }
            // Needs at least one category, since index 0 must exist; changing the selection runs
            // UpdateFields through SelectedIndexChanged.
            _category.SelectedIndex = 0;
        }

        /// <summary>
        /// Lays controls out left to right after a 120-wide label, starting at x 125 with a 4 gap;
        /// for example the 200-wide file box sits at 125 and the browse button at 329.
        /// </summary>
        private static Control Row(string text, params Control[] controls)
        {
            var row = new Panel { Name = "row" + controls[0].Name, Size = new Size(370, 28) };
            row.Controls.Add(new Label { Name = "label" + controls[0].Name, Text = text, Location = new Point(0, 4), Width = 120 });
            var x = 125;
            foreach (var control in controls)
            {
                control.Location = new Point(x, 0);
                row.Controls.Add(control);
                x += control.Width + 4;
            }
            return row;
        }

        private void UpdateFields()
        {
            foreach (var row in _imageRows)
            {
                // The world-file box and the four extent fields apply only to raster images.
                row.Visible = CatogaryType == CustomerLayerCatogary.RasterImageLayer;
            }
            foreach (var value in _extent)
            {
                // With the world file ticked the extent comes from that file, so the corner fields
                // are locked but keep their values.
                value.Enabled = !_worldFile.Checked;
            }
            _itemRow.Visible = CatogaryType == CustomerLayerCatogary.MikeZeroChartRasterLayer;
            // Any earlier validation message is cleared, because it may no longer apply to the new
            // choice.
            _message.Text = string.Empty;
        }

        private void Browse_Click(object sender, EventArgs e)
        {
            // The filter is chosen from the category selected when the button is clicked.
            using (var dialog = new OpenFileDialog { Filter = _filters[(int)CatogaryType] + "All files (*.*)|*.*" })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    _file.Text = dialog.FileName;
                }
            }
        }

        private void Ok_Click(object sender, EventArgs e)
        {
            string msg;
            // Only the file is checked here; setting DialogResult closes the modal dialog, while
            // on failure it stays open and shows the reason.
            if (SymbologySetting.Validation(out msg))
            {
                DialogResult = DialogResult.OK;
            }
            else
            {
                _message.Text = msg;
            }
        }
    }
}

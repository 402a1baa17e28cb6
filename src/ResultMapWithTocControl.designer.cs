namespace LANNOLOR.Chart.Map.ResultMapWithToc
{
    partial class ResultMapWithTocControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.splitContainer2 = new DevExpress.XtraEditors.SplitContainerControl();
            this.toc = new LANNOLOR.Chart.TOC.GUI.TableOfContent();
            this.buttonAddLayer = new System.Windows.Forms.Button();
            this.resultBrowserControl1 = new LANNOLOR.ResultPresenter.ResultBrowser.ResultBrowserControl();
            this.resultMapView1 = new LANNOLOR.Chart.Map.ResultMapViewThinkgeo.ResultMapView();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.splitContainer2);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.resultMapView1);
            this.splitContainer1.Size = new System.Drawing.Size(1032, 552);
            this.splitContainer1.SplitterDistance = 228;
            this.splitContainer1.TabIndex = 0;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Collapsed = true;
            this.splitContainer2.CollapsePanel = DevExpress.XtraEditors.SplitCollapsePanel.Panel2;
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.FixedPanel = DevExpress.XtraEditors.SplitFixedPanel.Panel2;
            this.splitContainer2.Horizontal = false;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.toc);
            this.splitContainer2.Panel1.Controls.Add(this.buttonAddLayer);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.resultBrowserControl1);
            this.splitContainer2.Size = new System.Drawing.Size(228, 552);
            this.splitContainer2.SplitterPosition = 203;
            this.splitContainer2.TabIndex = 3;
            // 
            // toc
            // 
            this.toc.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toc.Location = new System.Drawing.Point(0, 0);
            this.toc.Name = "toc";
            this.toc.Size = new System.Drawing.Size(228, 524);
            this.toc.TabIndex = 4;
            this.toc.TargetItemTitle = "Target";
            // 
            // buttonAddLayer
            // 
            this.buttonAddLayer.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.buttonAddLayer.Location = new System.Drawing.Point(0, 524);
            this.buttonAddLayer.Name = "buttonAddLayer";
            this.buttonAddLayer.Size = new System.Drawing.Size(228, 23);
            this.buttonAddLayer.TabIndex = 3;
            this.buttonAddLayer.Text = "Add background layer";
            this.buttonAddLayer.UseVisualStyleBackColor = true;
            this.buttonAddLayer.Click += new System.EventHandler(this.buttonAddLayer_Click);
            // 
            // resultBrowserControl1
            // 
            this.resultBrowserControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.resultBrowserControl1.Location = new System.Drawing.Point(0, 0);
            this.resultBrowserControl1.Name = "resultBrowserControl1";
            this.resultBrowserControl1.Size = new System.Drawing.Size(0, 0);
            this.resultBrowserControl1.TabIndex = 1;
            // 
            // resultMapView1
            // 
            this.resultMapView1.AllowDrop = true;
            this.resultMapView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.resultMapView1.Location = new System.Drawing.Point(0, 0);
            this.resultMapView1.Name = "resultMapView1";
            this.resultMapView1.Size = new System.Drawing.Size(800, 552);
            this.resultMapView1.TabIndex = 0;
            // 
            // ResultMapWithTocControl
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "ResultMapWithTocControl";
            this.Size = new System.Drawing.Size(1032, 552);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainer1;
        private LANNOLOR.Chart.Map.ResultMapViewThinkgeo.ResultMapView resultMapView1;
        private DevExpress.XtraEditors.SplitContainerControl splitContainer2;
        private LANNOLOR.Chart.TOC.GUI.TableOfContent toc;
        private System.Windows.Forms.Button buttonAddLayer;
        private LANNOLOR.ResultPresenter.ResultBrowser.ResultBrowserControl resultBrowserControl1;
    }
}

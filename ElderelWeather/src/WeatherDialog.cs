/*
 * A dialog form that lets the user pick a city for a weather widget, previews the widget in an
 * embedded browser and, on OK, exposes the widget URL and size. The province and city lists are
 * bound from tables returned by CDCityCode. Each change of province rebinds the city list, and
 * that rebinding starts a preview. Every preview and the OK handler rebuild the same URL from the
 * shared fields code, cityName and proviceName. A name typed in the free-text box can override the
 * combo selection through GetCodeByName. Callers read Accepted after the form closes, then
 * WeatherUrl, Width and Height.
 */
using Elderel.Core.Command;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using Elderel.Controller;
using System.Windows.Forms;
using Elderel.ResourceLib;

namespace Elderel.Weather
{
    /// <summary>
    /// 天气对话框
    /// </summary>
    public class WeatherDialog : Form
    {
        /// <summary>
        /// 系统默认的天气
        /// </summary>
        private string code = "CHXX0008";

        #region 私有字段

        /// <summary>
        /// 获取天气的url
        /// </summary>
        private const string weatherUrlWithName = "http://www.56iq.net/weather/weather.aspx?citycode={0}|{1}";
        /// <summary>
        /// 默认宽度
        /// </summary>
        private const string d_width = "280";
        /// <summary>
        /// 默认高度
        /// </summary>
        private const string d_height = "135";

        #endregion

        /// <summary>
        /// 是否接受
        /// </summary>
        private bool _accepted;

        /// <summary>
        /// 获取天气的url
        /// </summary>
        public string WeatherUrl { get; set; }

        // 天气宽度、高度控件
        private readonly Collection<Control> txtControls;
        // 天气省、城市控件
        private readonly Collection<Control> cmbControls;
        /// <summary>
        /// 天气城市表
        /// </summary>
        private CDCityCode cdCity;

        /// <summary>
        /// 按指定分辨率预览
        /// </summary>
        public Size _resolution;

        /// <summary>
        /// 城市名
        /// </summary>
        private string cityName;
        /// <summary>
        /// Province name joined with cityName to build the display part of the URL. It is set from
        /// the province combo, from the selected city row on OK, or from a typed-name match.
        /// </summary>
        private string proviceName;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        public WeatherDialog(int width, int height)
            : this()
        {
            // Chained to the parameterless constructor, so the controls are built and the first
            // preview has started before the size is stored.
            _resolution = new Size(width, height);
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public WeatherDialog()
        {
            // Creates the controls and wires their handlers; everything below in the constructor
            // needs these fields to be non-null.
            InitializeComponent();

            // Grouped so the custom-size radio button can enable or disable both size boxes in one
            // call.
            txtControls = new Collection<Control>
                          {
                              txtWidth,
                              txtHeight
                          };
            // Grouped so typing in the free-text box can lock both lists together.
            cmbControls = new Collection<Control>
                          {
                              cmbox_Province,
                              cmbox_City
                          };
            // The box stays read-only until it is clicked; see textBox1_Click and textBox1_Leave.
            textBox1.ReadOnly = true;
            // The default size option starts checked, so the size boxes start disabled.
            // txtControls must be built before this call.
            ControlIfEnable(txtControls, false);
            // Runs after InitializeComponent because binding raises combo events that read the
            // controls and navigate the browser.
            BindProvice();
        }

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
            // Designer pattern: the container's components are released only on an explicit
            // Dispose, not from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Runs in both cases, so the form's own resources are always released.
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rbCustomize = new System.Windows.Forms.RadioButton();
            this.rbFullScreen = new System.Windows.Forms.RadioButton();
            this.btn_Preview = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.txtHeight = new System.Windows.Forms.TextBox();
            this.labHeight = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.txtWidth = new System.Windows.Forms.TextBox();
            this.labWidth = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.lbl_otr = new System.Windows.Forms.Label();
            this.cmbox_City = new System.Windows.Forms.ComboBox();
            this.lbl_City = new System.Windows.Forms.Label();
            this.lbl_Province = new System.Windows.Forms.Label();
            this.cmbox_Province = new System.Windows.Forms.ComboBox();
            this.btn_OK = new System.Windows.Forms.Button();
            this.panel_Preview = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.lbl_loadtip = new System.Windows.Forms.Label();
            this.WBroswer_weather = new System.Windows.Forms.WebBrowser();
            this.panel_Content = new System.Windows.Forms.Panel();
            this.groupBox2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.panel_Preview.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.panel_Content.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.panel1);
            this.groupBox2.Controls.Add(this.panel_Preview);
            this.groupBox2.Font = new System.Drawing.Font("宋体", 10.5F);
            this.groupBox2.Location = new System.Drawing.Point(7, 3);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(756, 303);
            this.groupBox2.TabIndex = 11;
            this.groupBox2.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btn_Cancel);
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Controls.Add(this.btn_OK);
            this.panel1.Location = new System.Drawing.Point(8, 20);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(376, 270);
            this.panel1.TabIndex = 10;
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Font = new System.Drawing.Font("宋体", 9F);
            this.btn_Cancel.Location = new System.Drawing.Point(180, 235);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(68, 27);
            this.btn_Cancel.TabIndex = 9;
            this.btn_Cancel.Text = "取 消";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rbCustomize);
            this.groupBox1.Controls.Add(this.rbFullScreen);
            this.groupBox1.Controls.Add(this.btn_Preview);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.txtHeight);
            this.groupBox1.Controls.Add(this.labHeight);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.txtWidth);
            this.groupBox1.Controls.Add(this.labWidth);
            this.groupBox1.Controls.Add(this.textBox1);
            this.groupBox1.Controls.Add(this.lbl_otr);
            this.groupBox1.Controls.Add(this.cmbox_City);
            this.groupBox1.Controls.Add(this.lbl_City);
            this.groupBox1.Controls.Add(this.lbl_Province);
            this.groupBox1.Controls.Add(this.cmbox_Province);
            this.groupBox1.Font = new System.Drawing.Font("宋体", 10.5F);
            this.groupBox1.Location = new System.Drawing.Point(10, 10);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(355, 202);
            this.groupBox1.TabIndex = 8;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = " 天气设置 ";
            // 
            // rbCustomize
            // 
            this.rbCustomize.Font = new System.Drawing.Font("宋体", 9F);
            this.rbCustomize.Location = new System.Drawing.Point(21, 150);
            this.rbCustomize.Name = "rbCustomize";
            this.rbCustomize.Size = new System.Drawing.Size(95, 16);
            this.rbCustomize.TabIndex = 25;
            this.rbCustomize.Text = "自定义分辨率";
            this.rbCustomize.UseVisualStyleBackColor = true;
            this.rbCustomize.CheckedChanged += new System.EventHandler(this.rbCustomize_CheckedChanged);
            // 
            // rbFullScreen
            // 
            this.rbFullScreen.Checked = true;
            this.rbFullScreen.Font = new System.Drawing.Font("宋体", 9F);
            this.rbFullScreen.Location = new System.Drawing.Point(21, 123);
            this.rbFullScreen.Name = "rbFullScreen";
            this.rbFullScreen.Size = new System.Drawing.Size(77, 16);
            this.rbFullScreen.TabIndex = 24;
            this.rbFullScreen.TabStop = true;
            this.rbFullScreen.Text = "默认";
            this.rbFullScreen.UseVisualStyleBackColor = true;
            // 
            // btn_Preview
            // 
            this.btn_Preview.Font = new System.Drawing.Font("宋体", 9F);
            this.btn_Preview.Location = new System.Drawing.Point(260, 39);
            this.btn_Preview.Name = "btn_Preview";
            this.btn_Preview.Size = new System.Drawing.Size(68, 24);
            this.btn_Preview.TabIndex = 6;
            this.btn_Preview.Text = "预 览";
            this.btn_Preview.UseVisualStyleBackColor = true;
            this.btn_Preview.Click += new System.EventHandler(this.btn_Preview_Click);
            // 
            // label6
            // 
            this.label6.Font = new System.Drawing.Font("宋体", 9F);
            this.label6.Location = new System.Drawing.Point(275, 153);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(25, 25);
            this.label6.TabIndex = 23;
            this.label6.Text = "px";
            // 
            // txtHeight
            // 
            this.txtHeight.Font = new System.Drawing.Font("宋体", 9F);
            this.txtHeight.Location = new System.Drawing.Point(241, 149);
            this.txtHeight.Name = "txtHeight";
            this.txtHeight.Size = new System.Drawing.Size(32, 21);
            this.txtHeight.TabIndex = 22;
            this.txtHeight.Text = "600";
            // 
            // labHeight
            // 
            this.labHeight.Font = new System.Drawing.Font("宋体", 9F);
            this.labHeight.Location = new System.Drawing.Point(201, 153);
            this.labHeight.Name = "labHeight";
            this.labHeight.Size = new System.Drawing.Size(37, 12);
            this.labHeight.TabIndex = 21;
            this.labHeight.Text = "高";
            this.labHeight.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label7
            // 
            this.label7.Font = new System.Drawing.Font("宋体", 9F);
            this.label7.Location = new System.Drawing.Point(184, 153);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(25, 25);
            this.label7.TabIndex = 20;
            this.label7.Text = "px";
            // 
            // txtWidth
            // 
            this.txtWidth.Font = new System.Drawing.Font("宋体", 9F);
            this.txtWidth.Location = new System.Drawing.Point(151, 149);
            this.txtWidth.Name = "txtWidth";
            this.txtWidth.Size = new System.Drawing.Size(30, 21);
            this.txtWidth.TabIndex = 19;
            this.txtWidth.Text = "800";
            // 
            // labWidth
            // 
            this.labWidth.Font = new System.Drawing.Font("宋体", 9F);
            this.labWidth.Location = new System.Drawing.Point(111, 153);
            this.labWidth.Name = "labWidth";
            this.labWidth.Size = new System.Drawing.Size(37, 12);
            this.labWidth.TabIndex = 18;
            this.labWidth.Text = "宽";
            this.labWidth.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBox1
            // 
            this.textBox1.Font = new System.Drawing.Font("宋体", 9F);
            this.textBox1.Location = new System.Drawing.Point(60, 79);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(69, 21);
            this.textBox1.TabIndex = 11;
            this.textBox1.Click += new System.EventHandler(this.textBox1_Click);
            this.textBox1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBox1_KeyUp);
            this.textBox1.Leave += new System.EventHandler(this.textBox1_Leave);
            // 
            // lbl_otr
            // 
            this.lbl_otr.AutoSize = true;
            this.lbl_otr.Font = new System.Drawing.Font("宋体", 9F);
            this.lbl_otr.Location = new System.Drawing.Point(19, 82);
            this.lbl_otr.Name = "lbl_otr";
            this.lbl_otr.Size = new System.Drawing.Size(41, 12);
            this.lbl_otr.TabIndex = 10;
            this.lbl_otr.Text = "其他：";
            // 
            // cmbox_City
            // 
            this.cmbox_City.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cmbox_City.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cmbox_City.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbox_City.Font = new System.Drawing.Font("宋体", 9F);
            this.cmbox_City.FormattingEnabled = true;
            this.cmbox_City.Location = new System.Drawing.Point(174, 42);
            this.cmbox_City.Name = "cmbox_City";
            this.cmbox_City.Size = new System.Drawing.Size(69, 20);
            this.cmbox_City.TabIndex = 9;
            this.cmbox_City.SelectedIndexChanged += new System.EventHandler(this.cmbox_City_SelectedIndexChanged);
            // 
            // lbl_City
            // 
            this.lbl_City.AutoSize = true;
            this.lbl_City.Font = new System.Drawing.Font("宋体", 9F);
            this.lbl_City.Location = new System.Drawing.Point(134, 45);
            this.lbl_City.Name = "lbl_City";
            this.lbl_City.Size = new System.Drawing.Size(41, 12);
            this.lbl_City.TabIndex = 8;
            this.lbl_City.Text = "城市：";
            // 
            // lbl_Province
            // 
            this.lbl_Province.AutoSize = true;
            this.lbl_Province.Font = new System.Drawing.Font("宋体", 9F);
            this.lbl_Province.Location = new System.Drawing.Point(19, 45);
            this.lbl_Province.Name = "lbl_Province";
            this.lbl_Province.Size = new System.Drawing.Size(41, 12);
            this.lbl_Province.TabIndex = 7;
            this.lbl_Province.Text = "省份：";
            // 
            // cmbox_Province
            // 
            this.cmbox_Province.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbox_Province.Font = new System.Drawing.Font("宋体", 9F);
            this.cmbox_Province.FormattingEnabled = true;
            this.cmbox_Province.ItemHeight = 12;
            this.cmbox_Province.Location = new System.Drawing.Point(60, 42);
            this.cmbox_Province.Name = "cmbox_Province";
            this.cmbox_Province.Size = new System.Drawing.Size(69, 20);
            this.cmbox_Province.TabIndex = 6;
            this.cmbox_Province.SelectedIndexChanged += new System.EventHandler(this.cmbox_Province_SelectedIndexChanged);
            // 
            // btn_OK
            // 
            this.btn_OK.Font = new System.Drawing.Font("宋体", 9F);
            this.btn_OK.Location = new System.Drawing.Point(80, 235);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Size = new System.Drawing.Size(68, 27);
            this.btn_OK.TabIndex = 8;
            this.btn_OK.Text = "确 定";
            this.btn_OK.UseVisualStyleBackColor = true;
            this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
            // 
            // panel_Preview
            // 
            this.panel_Preview.Controls.Add(this.label1);
            this.panel_Preview.Controls.Add(this.groupBox3);
            this.panel_Preview.Font = new System.Drawing.Font("宋体", 10.5F);
            this.panel_Preview.Location = new System.Drawing.Point(390, 20);
            this.panel_Preview.Name = "panel_Preview";
            this.panel_Preview.Size = new System.Drawing.Size(357, 270);
            this.panel_Preview.TabIndex = 9;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("宋体", 10.5F);
            this.label1.ForeColor = System.Drawing.Color.Green;
            this.label1.Location = new System.Drawing.Point(6, 224);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(0, 14);
            this.label1.TabIndex = 1;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.lbl_loadtip);
            this.groupBox3.Controls.Add(this.WBroswer_weather);
            this.groupBox3.Location = new System.Drawing.Point(5, 10);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(346, 202);
            this.groupBox3.TabIndex = 0;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = " 预览 ";
            // 
            // lbl_loadtip
            // 
            this.lbl_loadtip.AutoSize = true;
            this.lbl_loadtip.Font = new System.Drawing.Font("宋体", 9F);
            this.lbl_loadtip.Location = new System.Drawing.Point(118, 108);
            this.lbl_loadtip.Name = "lbl_loadtip";
            this.lbl_loadtip.Size = new System.Drawing.Size(0, 12);
            this.lbl_loadtip.TabIndex = 3;
            // 
            // WBroswer_weather
            // 
            this.WBroswer_weather.Dock = System.Windows.Forms.DockStyle.Fill;
            this.WBroswer_weather.Location = new System.Drawing.Point(3, 19);
            this.WBroswer_weather.MinimumSize = new System.Drawing.Size(20, 20);
            this.WBroswer_weather.Name = "WBroswer_weather";
            this.WBroswer_weather.ScrollBarsEnabled = false;
            this.WBroswer_weather.Size = new System.Drawing.Size(340, 180);
            this.WBroswer_weather.TabIndex = 2;
            this.WBroswer_weather.ScriptErrorsSuppressed = true;
            this.WBroswer_weather.WebBrowserShortcutsEnabled = false;
            this.WBroswer_weather.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.WBroswer_weather_DocumentCompleted);
            // 
            // panel_Content
            // 
            this.panel_Content.Controls.Add(this.groupBox2);
            this.panel_Content.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_Content.Location = new System.Drawing.Point(0, 0);
            this.panel_Content.Name = "panel_Content";
            this.panel_Content.Size = new System.Drawing.Size(770, 316);
            this.panel_Content.TabIndex = 10;
            // 
            // WeatherDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(770, 316);
            this.Controls.Add(this.panel_Content);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = global::Elderel.ResourceLib.Resource.newmicon;
            this.ShowIcon = true;
            this.MaximizeBox = false;
            this.Name = "WeatherDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "天气预报";
            this.groupBox2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panel_Preview.ResumeLayout(false);
            this.panel_Preview.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.panel_Content.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Controls created by InitializeComponent; the constructor body and the handlers rely on
        /// each one being assigned there.
        /// </summary>
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton rbCustomize;
        private System.Windows.Forms.RadioButton rbFullScreen;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox txtHeight;
        private System.Windows.Forms.Label labHeight;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox txtWidth;
        private System.Windows.Forms.Label labWidth;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Label lbl_otr;
        private System.Windows.Forms.ComboBox cmbox_City;
        private System.Windows.Forms.Label lbl_City;
        private System.Windows.Forms.Label lbl_Province;
        private System.Windows.Forms.ComboBox cmbox_Province;
        private System.Windows.Forms.Button btn_Preview;
        private System.Windows.Forms.Button btn_OK;
        private System.Windows.Forms.Panel panel_Preview;
        private System.Windows.Forms.Panel panel_Content;
        private System.Windows.Forms.Button btn_Cancel;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.WebBrowser WBroswer_weather;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lbl_loadtip;

        /// <summary>
        /// 天气宽度
        /// </summary>
        public string Width
        {
            // Default mode ignores the boxes and returns 280 by 135. Custom mode returns the
            // trimmed text, which is not checked until OK.
            get { return rbFullScreen.Checked ? d_width : txtWidth.Text.Trim(); }
        }
        /// <summary>
        /// Follows the same rule as Width: 135 in default mode, otherwise the trimmed custom height
        /// text.
        /// </summary>
        public string Height
        {
            get { return rbFullScreen.Checked ? d_height : txtHeight.Text.Trim(); }
        }

        /// <summary>
        /// 绑定城市信息
        /// </summary>
        private void BindProvice()
        {
            // The city table object is created on first use here and in the two lookup methods
            // below, so whichever runs first creates it and later calls reuse it.
            if (cdCity == null)
            {
                cdCity = new CDCityCode();
            }
            // Only the first table of the returned DataSet is used. CODE_PROVIDE is both the text
            // shown and the key later used to filter cities.
            var provice = cdCity.GetProvideInfo().Tables[0];
            cmbox_Province.DisplayMember = "CODE_PROVIDE";
            cmbox_Province.DataSource = provice;
            // Selects the second row, so the province table needs at least two rows. Setting
            // DataSource and then this index each raise the province handler, which rebinds the
            // cities.
            cmbox_Province.SelectedIndex = 1;
            //装载天气预览
            InitWeather();

        }

        /// <summary>
        /// Runs on every province change, including the two raised inside BindProvice. It
        /// re-enables the city list, filters cities by the chosen province, rebinds the city combo,
        /// then previews with the new province name.
        /// </summary>
        private void cmbox_Province_SelectedIndexChanged(object sender, EventArgs e)
        {
            cmbox_City.Enabled = true;
            // The combo is bound to a DataTable, so each item is a DataRowView whose Row holds the
            // province columns.
            var dr = (DataRowView)cmbox_Province.SelectedItem;
            proviceName = dr.Row["CODE_PROVIDE"].ToString();
            if (cdCity == null)
            {
                cdCity = new CDCityCode();
            }
            // Doubling single quotes keeps a name like O'Brien valid inside the Select filter
            // expression ('O''Brien').
            var rows = cdCity.GetCityInfo().Tables[0].Select(string.Format("CODE_PROVIDE='{0}'", proviceName.Replace("'", "''")));
            // Copies the matches into a standalone table so it can serve as a DataSource; a
            // province with no cities yields null.
            var table = ToDataTable(rows);
            cmbox_City.DisplayMember = "CODE_CITY";
            cmbox_City.ValueMember = "CODE_VALUE";
            // Binding a non-empty table selects its first row, which raises the city handler, and
            // that handler also starts a preview.
            cmbox_City.DataSource = table;
            // A second preview for the same change, which is passed the province name directly
            // rather than reading it from the combo.
            InitWeather(proviceName);
        }
        /// <summary>
        /// Turns a filtered row array into a new table with the same columns.
        /// </summary>
        public DataTable ToDataTable(DataRow[] rows)
        {
            // Returns null when there are no rows, which leaves the city list empty. The preview
            // then keeps the last code and city name.
            if (rows == null || rows.Length == 0) return null;

            // Clone copies only the schema. Rows are re-added by their values because a DataRow
            // already owned by another table cannot be added to a second one.
            DataTable tmp = rows[0].Table.Clone();  // 复制DataRow的表结构
            // Values are copied in column order, so each new row lines up with the cloned schema.
            foreach (DataRow row in rows)
                tmp.Rows.Add(row.ItemArray);  // 将DataRow添加到DataTable中
            return tmp;
        }

        /// <summary>
        /// 预览
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Preview_Click(object sender, EventArgs e)
        {
            // Rebuilds the URL from the current selections and typed name, so the preview reflects
            // any edits made since the last one.
            InitWeather();
        }

        /// <summary>
        /// 加载提示
        /// </summary>
        private void AddLoadTip()
        {
            // The tip remains until WBroswer_weather_DocumentCompleted clears it.
            this.lbl_loadtip.Text = "努力加载中...";
        }

        /// <summary>
        /// 对话框是否接受
        /// </summary>
        public bool Accepted
        {
            // The value is set only by btn_OK_Click, just before it closes the form.
            get
            {
                return _accepted;
            }
        }

        /// <summary>
        /// 点击确定
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_OK_Click(object sender, EventArgs e)
        {
            // Reads the chosen city row directly. That row carries its own province name, so
            // proviceName follows the city rather than the province combo.
            var dr = (DataRowView)cmbox_City.SelectedItem;
            if (dr != null)
            {
                code = dr.Row["CODE_VALUE"].ToString();
                this.cityName = dr.Row["CODE_CITY"].ToString();
                proviceName = dr.Row["CODE_PROVIDE"].ToString();
            }
            var text = textBox1.Text.Trim();
            if (!string.IsNullOrEmpty(text))
            {
                // A typed name overrides the combo selection. If it matches no city, the combo's
                // code, or the default, is kept.
                code = GetCodeByName(text);
            }
            // This local holds the escaped text, while the field this.cityName keeps the plain
            // name.
            string cityName;
            // When the province and city have the same name, only that name is sent; otherwise
            // "Province - City" is sent. this.cityName is only assigned when a city row is
            // selected or a typed name matches a city.
            if (proviceName.Trim() == this.cityName.Trim())
            {
                cityName = Uri.EscapeDataString(this.cityName);
            }
            else
            {
                cityName = Uri.EscapeDataString(proviceName + " - " + this.cityName);
            }
            // The code and the escaped name are joined by '|'. Code X with name "A - B" gives
            // citycode=X|A%20-%20B.
            this.WeatherUrl = string.Format(weatherUrlWithName, code, cityName);
            // In default mode Width and Height return the constants, so only custom entries can
            // fail this check. If either fails, both boxes are reset to the editor's size.
            if (!Core.Command.Tools.Instance().CheckNumber(Width) ||
                !Core.Command.Tools.Instance().CheckNumber(Height))
            {
                // The reset uses the editor's current size, written with the invariant culture so
                // the digits carry no locale formatting. Width and Height then return these values
                // when read after the form closes.
                txtHeight.Text =
                    EditorUtil.Instance.EditorHeight.ToString(CultureInfo.InvariantCulture);
                txtWidth.Text =
                    EditorUtil.Instance.EditorWidth.ToString(CultureInfo.InvariantCulture);
            }
            // DialogResult is never set, so Accepted is the only sign that OK was pressed. Cancel
            // and closing the window leave it false.
            _accepted = true;
            Close();
        }

        /// <summary>
        /// 通过城市名得到城市编码
        /// </summary>
        /// <param name="cityname"></param>
        /// <returns></returns>
        private string GetCodeByName(string cityname)
        {
            if (cdCity == null)
            {
                cdCity = new CDCityCode();
            }
            // Searches the whole city table, not only the cities of the selected province, so a
            // typed name can pick a city in any province.
            var data = cdCity.GetCityInfo().Tables[0];

            try
            {
                // Matches either the English or the displayed city name and takes the first hit. A
                // filter that fails to parse also falls back to the current code.
                var row = data.Select(string.Format("CODE_CITY_EN='{0}' or CODE_CITY='{0}'", cityname.Replace("'", "''")));
                if (row.Length > 0)
                {
                    // Also writes the fields, so the matched code stays as the fallback for later
                    // lookups and the city and province names match that code.
                    code = row[0]["CODE_VALUE"].ToString();
                    this.cityName = row[0]["CODE_CITY"].ToString();
                    proviceName = row[0]["CODE_PROVIDE"].ToString();
                }
                // Returns the field whether or not a row matched. A miss leaves cityName and
                // proviceName as they were.
                return code;
            }
            catch (Exception)
            {
                return code;
            }
        }

        /// <summary>
        /// 取消
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            // Leaves _accepted false, so Accepted reports the dialog as declined. WeatherUrl may
            // still hold the URL of the last preview.
            Close();
        }

        /// <summary>
        /// CheckedChanged is also raised when rbCustomize is unchecked by choosing the default, so
        /// the same handler disables the size boxes again.
        /// </summary>
        private void rbCustomize_CheckedChanged(object sender, EventArgs e)
        {
            if (rbCustomize.Checked)
            {
                ControlIfEnable(txtControls, true);
            }
            else
            {
                ControlIfEnable(txtControls, false);
            }
        }

        /// <summary>
        /// 根据条件设置输入框是否可操作
        /// </summary>
        /// <param name="controlName"></param>
        /// <param name="ifenable"></param>
        private void ControlIfEnable(IEnumerable<Control> controlName, bool ifenable)
        {
            // Sets Enabled on each control in turn; an empty sequence changes nothing.
            foreach (var control in controlName)
            {
                control.Enabled = ifenable;
            }
        }

        /// <summary>
        /// 其他键盘事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBox1_KeyUp(object sender, KeyEventArgs e)
        {

            // While a name is typed, the province and city lists are locked so only one source
            // picks the city. Clearing the box unlocks them.
            if (string.IsNullOrEmpty(textBox1.Text.Trim()))
            {
                // KeyUp is used so the check sees the text after the key has changed it.
                ControlIfEnable(cmbControls, true);
            }
            else
            {
                ControlIfEnable(cmbControls, false);
            }
        }

        /// <summary>
        /// 天气装载完成
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WBroswer_weather_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            // Clears the tip set by AddLoadTip once the loaded page reports completion.
            this.lbl_loadtip.Text = "";
        }

        private void textBox1_Click(object sender, EventArgs e)
        {
            // The box stays read-only until clicked and goes back to read-only when focus leaves
            // it.
            this.textBox1.ReadOnly = false;
        }

        /// <summary>
        /// Because the box returns to read-only on Leave, the user must click it, not just tab into
        /// it, to start typing.
        /// </summary>
        private void textBox1_Leave(object sender, EventArgs e)
        {
            this.textBox1.ReadOnly = true;
        }

        /// <summary>
        /// Raised by every city change, including the automatic first-row selection when the
        /// province handler rebinds the list.
        /// </summary>
        private void cmbox_City_SelectedIndexChanged(object sender, EventArgs e)
        {
            InitWeather();
        }

        /// <summary>
        /// Called from the province handler with the newly selected province name. The
        /// parameterless overload reads the name from the combo instead.
        /// </summary>
        private void InitWeather(string provicename)
        {
            // Empties the old widget before navigating so stale weather is not shown beside the
            // loading tip, which DocumentCompleted clears.
            if (WBroswer_weather.Document != null && WBroswer_weather.Document.Forms.Count > 0)
                WBroswer_weather.Document.Forms[0].InnerHtml = "";
            // The tip is set before navigation starts; DocumentCompleted clears it.
            AddLoadTip();
            // A selected city row refreshes the shared code and city name. With no selection, the
            // previous values stay.
            var dr = (DataRowView)cmbox_City.SelectedItem;
            if (dr != null)
            {
                code = dr.Row["CODE_VALUE"].ToString();
                this.cityName = dr.Row["CODE_CITY"].ToString();
            }
            var text = textBox1.Text.Trim();
            if (!string.IsNullOrEmpty(text))
            {
                // A typed name wins over the combo. The parameter is then replaced by the field
                // proviceName, which GetCodeByName updates to the matched city's province; on a
                // miss it keeps the field's current value.
                code = GetCodeByName(text);
                provicename = proviceName;
            }
            string cityName;
            // Uses the same naming rule as btn_OK_Click, but with the province passed in or taken
            // from the typed match.
            if (provicename.Trim() == this.cityName.Trim())
            {
                cityName = Uri.EscapeDataString(this.cityName);
            }
            else
            {
                cityName = Uri.EscapeDataString(provicename + " - " + this.cityName);
            }
            // The URL is stored as well as navigated to, so WeatherUrl holds the last previewed
            // URL even if OK is never pressed.
            WeatherUrl = string.Format(weatherUrlWithName, code, cityName);
            WBroswer_weather.Navigate(WeatherUrl);
        }

        /// <summary>
        /// Used by the preview button, the city handler and BindProvice. Unlike the overload, it
        /// first refreshes proviceName from the province combo, and a typed-name match can then
        /// overwrite it through GetCodeByName.
        /// </summary>
        private void InitWeather()
        {
            if (WBroswer_weather.Document != null && WBroswer_weather.Document.Forms.Count > 0)
                WBroswer_weather.Document.Forms[0].InnerHtml = "";
            AddLoadTip();
            var dr1 = (DataRowView)cmbox_Province.SelectedItem;
            // Assumes a province is selected; BindProvice sets one before calling this.
            proviceName = dr1.Row["CODE_PROVIDE"].ToString();
            var dr = (DataRowView)cmbox_City.SelectedItem;
            if (dr != null)
            {
                code = dr.Row["CODE_VALUE"].ToString();
                this.cityName = dr.Row["CODE_CITY"].ToString();
            }
            var text = textBox1.Text.Trim();
            if (!string.IsNullOrEmpty(text))
            {
                // GetCodeByName may also replace proviceName and cityName, so the name built below
                // follows the typed city.
                code = GetCodeByName(text);
            }
            string cityName;
            if (proviceName.Trim() == this.cityName.Trim())
            {
                cityName = Uri.EscapeDataString(this.cityName);
            }
            else
            {
                cityName = Uri.EscapeDataString(proviceName + " - " + this.cityName);
            }
            WeatherUrl = string.Format(weatherUrlWithName, code, cityName);
            // Navigation is asynchronous, so the loading tip stays visible until the document
            // completes.
            WBroswer_weather.Navigate(WeatherUrl);
        }

    }
}

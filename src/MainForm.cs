/*
 * Watches a list of hosts by trying TCP connections to their ports, and alerts by email or SMS
 * when connections fail. QueryTimer on the UI thread starts NodeTest on a worker thread. Each run
 * picks the least-tested row and tries its ports, writing cells through SetCell and log lines
 * through doLog, both carried over to the UI thread, and calls downReport on a failure.
 * threadActive keeps runs from overlapping. Settings, references, objects and the license live in
 * config.ini through IniFile: Load reads them before building the grid table, and Closing writes
 * them back.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Threading;
using System.Text.RegularExpressions;
using System.Net.Mail;
using System.Net.Sockets;
using System.IO;
using System.Security.Cryptography;
using Ini;

namespace upserve
{
	/// <summary>
	/// Grid columns are read and written by index throughout: 0 name, 1 address, 2 ports, 3 last
	/// query, 4 status, 5 latency, 6 query count (QOrder), 7 fail count (DCount), in the order
	/// CreateDataTableA adds them.
	/// </summary>
	public class MainForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel HeaderPanel;
		private System.Windows.Forms.Label HeaderLabel;
		private System.Windows.Forms.TabControl tabs;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.DataGrid dataGrid1;
		private System.Windows.Forms.Button RemSelected;
		private System.Windows.Forms.TabPage tabPage2;
		private System.Windows.Forms.Timer QueryTimer;
		private System.Windows.Forms.TabPage tabPage3;
		private System.Windows.Forms.ListBox log;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TabPage tabPage4;
		private System.Windows.Forms.Button PauseTest;
		private System.Windows.Forms.Timer AutoResume;
		private System.Windows.Forms.Label StatusLabel;
		private System.Windows.Forms.TextBox LogLines;
		private System.Windows.Forms.Button SaveConfig;
		private System.Windows.Forms.TreeView configTree;
		private System.Windows.Forms.PictureBox HeaderIcon;
		private System.Windows.Forms.ImageList HeaderImages;
		private System.Windows.Forms.TextBox QueryTimerIntervalSetting;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Panel node_testing;
		private System.Windows.Forms.Panel logging;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.CheckedListBox referenceList;
		private System.Windows.Forms.Button removeReference;
		private System.Windows.Forms.Button saveRef;
		private System.Windows.Forms.Button testRef;
		private System.Windows.Forms.TextBox refLog;
		private System.Windows.Forms.LinkLabel testResume;
		private System.Windows.Forms.CheckBox ckLogToFile;
		private System.Windows.Forms.RadioButton radioSingleLog;
		private System.Windows.Forms.RadioButton radioSplitLog;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Button ClearLogsButton;
		private System.Windows.Forms.Button SaveLogAs;
		private System.Windows.Forms.Panel addresses;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.TextBox emailadd;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.TextBox smsadd;
		private System.Windows.Forms.Panel notification;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.CheckBox partlyDownEmail;
		private System.Windows.Forms.CheckBox partlyDownSMS;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.CheckBox fullDownEmail;
		private System.Windows.Forms.CheckBox fullDownSMS;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.TextBox reg_Email;
		private System.Windows.Forms.TextBox reg_Name;
		private System.Windows.Forms.TextBox reg_Sn;
		private System.Windows.Forms.Button registerBtn;
		private System.Threading.Thread thread; // Node testing thread
		private bool threadActive = false; // Make sure the node test thread is not already active
		private int autoResumeSecondsLeft = 60; // Seconds left before the monitor resumes
		private System.Windows.Forms.GroupBox register_Group;
		private System.Windows.Forms.Panel license;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.TextBox textBox2;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.Label label_regto;
		private System.Windows.Forms.Label label_regver;
		private bool swLite = false; // Licensing switch - lite version
		private bool swPro = false; // Licensing switch - pro version
		private bool swDemo = true; // Licensing - set by default to the demo version
		private System.Windows.Forms.LinkLabel licenseLink;
		private System.Windows.Forms.Panel email_options;
		private System.Windows.Forms.Label label18;
		private System.Windows.Forms.TextBox smtpserver;
		private System.Windows.Forms.Label label19;
		private System.Windows.Forms.TextBox fromemail;
		private System.Windows.Forms.CheckBox refTest;
		private System.Windows.Forms.Panel reference_behaviours;
		private System.Windows.Forms.GroupBox groupBox5;
		private System.Windows.Forms.Button addReference;
		private System.Windows.Forms.TextBox referencePort;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox ReferenceAddress;
		private System.Windows.Forms.NotifyIcon notifyIcon;
		private System.Windows.Forms.Timer demoTimer;
		/// <summary>
		/// Seconds of evaluation use counted by demoTimer_Tick; the form closes when this reaches
		/// 3600.
		/// </summary>
		private int demoTicks = 0;
		private System.Windows.Forms.LinkLabel demoLabel;

		// Initiating the software
		public MainForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// components owns the three timers, the header image list and the tray icon, so disposing
		/// it releases them with the form.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing ) if (components != null) components.Dispose();
			base.Dispose( disposing );
		}

		/// <summary>
		/// Designer layout and event wiring. The Configurations panels start hidden at scattered
		/// positions, and configTree_AfterSelect moves and shows the chosen one. QueryTimer starts
		/// enabled at 1000 ms until LoadConfigs replaces the interval with the saved one.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MainForm));
			this.HeaderPanel = new System.Windows.Forms.Panel();
			this.HeaderLabel = new System.Windows.Forms.Label();
			this.HeaderIcon = new System.Windows.Forms.PictureBox();
			this.tabs = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.StatusLabel = new System.Windows.Forms.Label();
			this.PauseTest = new System.Windows.Forms.Button();
			this.RemSelected = new System.Windows.Forms.Button();
			this.dataGrid1 = new System.Windows.Forms.DataGrid();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.addReference = new System.Windows.Forms.Button();
			this.referencePort = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.ReferenceAddress = new System.Windows.Forms.TextBox();
			this.testResume = new System.Windows.Forms.LinkLabel();
			this.refLog = new System.Windows.Forms.TextBox();
			this.testRef = new System.Windows.Forms.Button();
			this.saveRef = new System.Windows.Forms.Button();
			this.removeReference = new System.Windows.Forms.Button();
			this.referenceList = new System.Windows.Forms.CheckedListBox();
			this.tabPage3 = new System.Windows.Forms.TabPage();
			this.SaveLogAs = new System.Windows.Forms.Button();
			this.ClearLogsButton = new System.Windows.Forms.Button();
			this.log = new System.Windows.Forms.ListBox();
			this.tabPage4 = new System.Windows.Forms.TabPage();
			this.reference_behaviours = new System.Windows.Forms.Panel();
			this.refTest = new System.Windows.Forms.CheckBox();
			this.email_options = new System.Windows.Forms.Panel();
			this.fromemail = new System.Windows.Forms.TextBox();
			this.label19 = new System.Windows.Forms.Label();
			this.smtpserver = new System.Windows.Forms.TextBox();
			this.label18 = new System.Windows.Forms.Label();
			this.SaveConfig = new System.Windows.Forms.Button();
			this.logging = new System.Windows.Forms.Panel();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.label7 = new System.Windows.Forms.Label();
			this.LogLines = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.radioSplitLog = new System.Windows.Forms.RadioButton();
			this.radioSingleLog = new System.Windows.Forms.RadioButton();
			this.ckLogToFile = new System.Windows.Forms.CheckBox();
			this.node_testing = new System.Windows.Forms.Panel();
			this.label5 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.QueryTimerIntervalSetting = new System.Windows.Forms.TextBox();
			this.configTree = new System.Windows.Forms.TreeView();
			this.addresses = new System.Windows.Forms.Panel();
			this.smsadd = new System.Windows.Forms.TextBox();
			this.label9 = new System.Windows.Forms.Label();
			this.emailadd = new System.Windows.Forms.TextBox();
			this.label8 = new System.Windows.Forms.Label();
			this.notification = new System.Windows.Forms.Panel();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.fullDownSMS = new System.Windows.Forms.CheckBox();
			this.fullDownEmail = new System.Windows.Forms.CheckBox();
			this.label11 = new System.Windows.Forms.Label();
			this.partlyDownSMS = new System.Windows.Forms.CheckBox();
			this.partlyDownEmail = new System.Windows.Forms.CheckBox();
			this.label10 = new System.Windows.Forms.Label();
			this.license = new System.Windows.Forms.Panel();
			this.register_Group = new System.Windows.Forms.GroupBox();
			this.licenseLink = new System.Windows.Forms.LinkLabel();
			this.registerBtn = new System.Windows.Forms.Button();
			this.reg_Email = new System.Windows.Forms.TextBox();
			this.label13 = new System.Windows.Forms.Label();
			this.label12 = new System.Windows.Forms.Label();
			this.label14 = new System.Windows.Forms.Label();
			this.reg_Sn = new System.Windows.Forms.TextBox();
			this.reg_Name = new System.Windows.Forms.TextBox();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.label_regver = new System.Windows.Forms.Label();
			this.label_regto = new System.Windows.Forms.Label();
			this.label16 = new System.Windows.Forms.Label();
			this.label15 = new System.Windows.Forms.Label();
			this.button1 = new System.Windows.Forms.Button();
			this.label17 = new System.Windows.Forms.Label();
			this.textBox2 = new System.Windows.Forms.TextBox();
			this.QueryTimer = new System.Windows.Forms.Timer(this.components);
			this.AutoResume = new System.Windows.Forms.Timer(this.components);
			this.HeaderImages = new System.Windows.Forms.ImageList(this.components);
			this.notifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
			this.demoTimer = new System.Windows.Forms.Timer(this.components);
			this.demoLabel = new System.Windows.Forms.LinkLabel();
			this.HeaderPanel.SuspendLayout();
			this.tabs.SuspendLayout();
			this.tabPage1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).BeginInit();
			this.tabPage2.SuspendLayout();
			this.groupBox5.SuspendLayout();
			this.tabPage3.SuspendLayout();
			this.tabPage4.SuspendLayout();
			this.reference_behaviours.SuspendLayout();
			this.email_options.SuspendLayout();
			this.logging.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.node_testing.SuspendLayout();
			this.addresses.SuspendLayout();
			this.notification.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.license.SuspendLayout();
			this.register_Group.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.SuspendLayout();
			// 
			// HeaderPanel
			// 
			this.HeaderPanel.BackColor = System.Drawing.Color.SteelBlue;
			this.HeaderPanel.Controls.Add(this.HeaderLabel);
			this.HeaderPanel.Controls.Add(this.HeaderIcon);
			this.HeaderPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.HeaderPanel.Location = new System.Drawing.Point(0, 0);
			this.HeaderPanel.Name = "HeaderPanel";
			this.HeaderPanel.Size = new System.Drawing.Size(584, 40);
			this.HeaderPanel.TabIndex = 0;
			// 
			// HeaderLabel
			// 
			this.HeaderLabel.BackColor = System.Drawing.Color.Transparent;
			this.HeaderLabel.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.HeaderLabel.ForeColor = System.Drawing.Color.White;
			this.HeaderLabel.Location = new System.Drawing.Point(58, 10);
			this.HeaderLabel.Name = "HeaderLabel";
			this.HeaderLabel.Size = new System.Drawing.Size(305, 22);
			this.HeaderLabel.TabIndex = 1;
			this.HeaderLabel.Text = "Observed Objects";
			this.HeaderLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// HeaderIcon
			// 
			this.HeaderIcon.Image = ((System.Drawing.Image)(resources.GetObject("HeaderIcon.Image")));
			this.HeaderIcon.Location = new System.Drawing.Point(11, 5);
			this.HeaderIcon.Name = "HeaderIcon";
			this.HeaderIcon.Size = new System.Drawing.Size(32, 32);
			this.HeaderIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.HeaderIcon.TabIndex = 0;
			this.HeaderIcon.TabStop = false;
			// 
			// tabs
			// 
			this.tabs.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.tabs.Controls.Add(this.tabPage1);
			this.tabs.Controls.Add(this.tabPage2);
			this.tabs.Controls.Add(this.tabPage3);
			this.tabs.Controls.Add(this.tabPage4);
			this.tabs.HotTrack = true;
			this.tabs.Location = new System.Drawing.Point(8, 48);
			this.tabs.Name = "tabs";
			this.tabs.SelectedIndex = 0;
			this.tabs.Size = new System.Drawing.Size(568, 360);
			this.tabs.SizeMode = System.Windows.Forms.TabSizeMode.FillToRight;
			this.tabs.TabIndex = 1;
			this.tabs.SelectedIndexChanged += new System.EventHandler(this.tabs_SelectedIndexChanged);
			// 
			// tabPage1
			// 
			this.tabPage1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(244)), ((System.Byte)(243)), ((System.Byte)(238)));
			this.tabPage1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tabPage1.Controls.Add(this.StatusLabel);
			this.tabPage1.Controls.Add(this.PauseTest);
			this.tabPage1.Controls.Add(this.RemSelected);
			this.tabPage1.Controls.Add(this.dataGrid1);
			this.tabPage1.Location = new System.Drawing.Point(4, 22);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Size = new System.Drawing.Size(560, 334);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "Observe";
			// 
			// StatusLabel
			// 
			this.StatusLabel.Location = new System.Drawing.Point(40, 304);
			this.StatusLabel.Name = "StatusLabel";
			this.StatusLabel.Size = new System.Drawing.Size(200, 24);
			this.StatusLabel.TabIndex = 3;
			this.StatusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// PauseTest
			// 
			this.PauseTest.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.PauseTest.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.PauseTest.Location = new System.Drawing.Point(352, 304);
			this.PauseTest.Name = "PauseTest";
			this.PauseTest.Size = new System.Drawing.Size(88, 24);
			this.PauseTest.TabIndex = 2;
			this.PauseTest.Text = "Pause Monitor";
			this.PauseTest.Click += new System.EventHandler(this.PauseTest_Click);
			// 
			// RemSelected
			// 
			this.RemSelected.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.RemSelected.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.RemSelected.Location = new System.Drawing.Point(448, 304);
			this.RemSelected.Name = "RemSelected";
			this.RemSelected.Size = new System.Drawing.Size(104, 24);
			this.RemSelected.TabIndex = 1;
			this.RemSelected.Text = "Remove Selected";
			this.RemSelected.Click += new System.EventHandler(this.RemSelected_Click);
			// 
			// dataGrid1
			// 
			this.dataGrid1.AlternatingBackColor = System.Drawing.Color.LightBlue;
			this.dataGrid1.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.dataGrid1.BackgroundColor = System.Drawing.Color.FromArgb(((System.Byte)(244)), ((System.Byte)(243)), ((System.Byte)(238)));
			this.dataGrid1.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.dataGrid1.CaptionText = "All systems optimal";
			this.dataGrid1.DataMember = "";
			this.dataGrid1.FlatMode = true;
			this.dataGrid1.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGrid1.Location = new System.Drawing.Point(0, 0);
			this.dataGrid1.Name = "dataGrid1";
			this.dataGrid1.PreferredColumnWidth = 90;
			this.dataGrid1.RowHeaderWidth = 16;
			this.dataGrid1.Size = new System.Drawing.Size(558, 296);
			this.dataGrid1.TabIndex = 0;
			this.dataGrid1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dataGrid_MouseDown);
			this.dataGrid1.Click += new System.EventHandler(this.dataGrid_Click);
			this.dataGrid1.CurrentCellChanged += new System.EventHandler(this.dataGrid_CellChanged);
			// 
			// tabPage2
			// 
			this.tabPage2.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(244)), ((System.Byte)(243)), ((System.Byte)(238)));
			this.tabPage2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tabPage2.Controls.Add(this.groupBox5);
			this.tabPage2.Controls.Add(this.testResume);
			this.tabPage2.Controls.Add(this.refLog);
			this.tabPage2.Controls.Add(this.testRef);
			this.tabPage2.Controls.Add(this.saveRef);
			this.tabPage2.Controls.Add(this.removeReference);
			this.tabPage2.Controls.Add(this.referenceList);
			this.tabPage2.Location = new System.Drawing.Point(4, 22);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Size = new System.Drawing.Size(560, 334);
			this.tabPage2.TabIndex = 1;
			this.tabPage2.Text = "References";
			// 
			// groupBox5
			// 
			this.groupBox5.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.groupBox5.Controls.Add(this.addReference);
			this.groupBox5.Controls.Add(this.referencePort);
			this.groupBox5.Controls.Add(this.label3);
			this.groupBox5.Controls.Add(this.label2);
			this.groupBox5.Controls.Add(this.ReferenceAddress);
			this.groupBox5.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBox5.Location = new System.Drawing.Point(272, 8);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size(280, 104);
			this.groupBox5.TabIndex = 12;
			this.groupBox5.TabStop = false;
			this.groupBox5.Text = "Add a Reference Object";
			// 
			// addReference
			// 
			this.addReference.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.addReference.Location = new System.Drawing.Point(192, 64);
			this.addReference.Name = "addReference";
			this.addReference.Size = new System.Drawing.Size(80, 24);
			this.addReference.TabIndex = 11;
			this.addReference.Text = "Add Object";
			this.addReference.Click += new System.EventHandler(this.addReference_Click);
			// 
			// referencePort
			// 
			this.referencePort.Location = new System.Drawing.Point(8, 72);
			this.referencePort.Name = "referencePort";
			this.referencePort.Size = new System.Drawing.Size(64, 20);
			this.referencePort.TabIndex = 10;
			this.referencePort.Text = "";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 56);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(56, 16);
			this.label3.TabIndex = 9;
			this.label3.Text = "Port";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 16);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(80, 16);
			this.label2.TabIndex = 8;
			this.label2.Text = "Address";
			// 
			// ReferenceAddress
			// 
			this.ReferenceAddress.Location = new System.Drawing.Point(8, 32);
			this.ReferenceAddress.Name = "ReferenceAddress";
			this.ReferenceAddress.Size = new System.Drawing.Size(192, 20);
			this.ReferenceAddress.TabIndex = 7;
			this.ReferenceAddress.Text = "";
			// 
			// testResume
			// 
			this.testResume.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.testResume.Location = new System.Drawing.Point(272, 280);
			this.testResume.Name = "testResume";
			this.testResume.Size = new System.Drawing.Size(280, 16);
			this.testResume.TabIndex = 11;
			this.testResume.TabStop = true;
			this.testResume.Text = "Testing References - Please stand by";
			this.testResume.Visible = false;
			this.testResume.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.testResume_LinkClicked);
			// 
			// refLog
			// 
			this.refLog.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.refLog.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.refLog.Location = new System.Drawing.Point(272, 120);
			this.refLog.Multiline = true;
			this.refLog.Name = "refLog";
			this.refLog.Size = new System.Drawing.Size(280, 152);
			this.refLog.TabIndex = 10;
			this.refLog.Text = "";
			this.refLog.Visible = false;
			// 
			// testRef
			// 
			this.testRef.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.testRef.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.testRef.Location = new System.Drawing.Point(48, 304);
			this.testRef.Name = "testRef";
			this.testRef.Size = new System.Drawing.Size(104, 24);
			this.testRef.TabIndex = 9;
			this.testRef.Text = "Test References";
			this.testRef.Click += new System.EventHandler(this.testRef_Click);
			// 
			// saveRef
			// 
			this.saveRef.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.saveRef.Enabled = false;
			this.saveRef.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.saveRef.Location = new System.Drawing.Point(472, 304);
			this.saveRef.Name = "saveRef";
			this.saveRef.Size = new System.Drawing.Size(80, 24);
			this.saveRef.TabIndex = 8;
			this.saveRef.Text = "Save";
			this.saveRef.Click += new System.EventHandler(this.saveRef_Click);
			// 
			// removeReference
			// 
			this.removeReference.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.removeReference.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.removeReference.Location = new System.Drawing.Point(160, 304);
			this.removeReference.Name = "removeReference";
			this.removeReference.Size = new System.Drawing.Size(104, 24);
			this.removeReference.TabIndex = 7;
			this.removeReference.Text = "Remove checked";
			this.removeReference.Click += new System.EventHandler(this.removeReference_Click);
			// 
			// referenceList
			// 
			this.referenceList.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.referenceList.BackColor = System.Drawing.Color.White;
			this.referenceList.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.referenceList.CheckOnClick = true;
			this.referenceList.Location = new System.Drawing.Point(8, 8);
			this.referenceList.Name = "referenceList";
			this.referenceList.Size = new System.Drawing.Size(256, 287);
			this.referenceList.TabIndex = 0;
			// 
			// tabPage3
			// 
			this.tabPage3.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(244)), ((System.Byte)(243)), ((System.Byte)(238)));
			this.tabPage3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tabPage3.Controls.Add(this.SaveLogAs);
			this.tabPage3.Controls.Add(this.ClearLogsButton);
			this.tabPage3.Controls.Add(this.log);
			this.tabPage3.Location = new System.Drawing.Point(4, 22);
			this.tabPage3.Name = "tabPage3";
			this.tabPage3.Size = new System.Drawing.Size(560, 334);
			this.tabPage3.TabIndex = 2;
			this.tabPage3.Text = "Logs";
			// 
			// SaveLogAs
			// 
			this.SaveLogAs.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.SaveLogAs.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.SaveLogAs.Location = new System.Drawing.Point(392, 304);
			this.SaveLogAs.Name = "SaveLogAs";
			this.SaveLogAs.Size = new System.Drawing.Size(72, 24);
			this.SaveLogAs.TabIndex = 2;
			this.SaveLogAs.Text = "Save as...";
			this.SaveLogAs.Click += new System.EventHandler(this.SaveLogAs_Click);
			// 
			// ClearLogsButton
			// 
			this.ClearLogsButton.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.ClearLogsButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.ClearLogsButton.Location = new System.Drawing.Point(472, 304);
			this.ClearLogsButton.Name = "ClearLogsButton";
			this.ClearLogsButton.Size = new System.Drawing.Size(72, 24);
			this.ClearLogsButton.TabIndex = 1;
			this.ClearLogsButton.Text = "Clear";
			this.ClearLogsButton.Click += new System.EventHandler(this.ClearLogsButton_Click);
			// 
			// log
			// 
			this.log.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.log.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.log.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.log.ItemHeight = 15;
			this.log.Location = new System.Drawing.Point(8, 8);
			this.log.Name = "log";
			this.log.Size = new System.Drawing.Size(544, 287);
			this.log.TabIndex = 0;
			// 
			// tabPage4
			// 
			this.tabPage4.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(244)), ((System.Byte)(243)), ((System.Byte)(238)));
			this.tabPage4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tabPage4.Controls.Add(this.SaveConfig);
			this.tabPage4.Controls.Add(this.reference_behaviours);
			this.tabPage4.Controls.Add(this.logging);
			this.tabPage4.Controls.Add(this.node_testing);
			this.tabPage4.Controls.Add(this.configTree);
			this.tabPage4.Controls.Add(this.addresses);
			this.tabPage4.Controls.Add(this.notification);
			this.tabPage4.Controls.Add(this.license);
			this.tabPage4.Controls.Add(this.email_options);
			this.tabPage4.Location = new System.Drawing.Point(4, 22);
			this.tabPage4.Name = "tabPage4";
			this.tabPage4.Size = new System.Drawing.Size(560, 334);
			this.tabPage4.TabIndex = 3;
			this.tabPage4.Text = "Configurations";
			// 
			// reference_behaviours
			// 
			this.reference_behaviours.Controls.Add(this.refTest);
			this.reference_behaviours.Location = new System.Drawing.Point(96, 192);
			this.reference_behaviours.Name = "reference_behaviours";
			this.reference_behaviours.Size = new System.Drawing.Size(368, 288);
			this.reference_behaviours.TabIndex = 14;
			this.reference_behaviours.Visible = false;
			// 
			// refTest
			// 
			this.refTest.Location = new System.Drawing.Point(8, 10);
			this.refTest.Name = "refTest";
			this.refTest.Size = new System.Drawing.Size(278, 19);
			this.refTest.TabIndex = 0;
			this.refTest.Text = "Test references before sending notification";
			// 
			// email_options
			// 
			this.email_options.Controls.Add(this.fromemail);
			this.email_options.Controls.Add(this.label19);
			this.email_options.Controls.Add(this.smtpserver);
			this.email_options.Controls.Add(this.label18);
			this.email_options.Location = new System.Drawing.Point(224, 280);
			this.email_options.Name = "email_options";
			this.email_options.Size = new System.Drawing.Size(368, 288);
			this.email_options.TabIndex = 13;
			this.email_options.Visible = false;
			// 
			// fromemail
			// 
			this.fromemail.Location = new System.Drawing.Point(16, 80);
			this.fromemail.Name = "fromemail";
			this.fromemail.Size = new System.Drawing.Size(305, 20);
			this.fromemail.TabIndex = 3;
			this.fromemail.Text = "";
			// 
			// label19
			// 
			this.label19.Location = new System.Drawing.Point(16, 64);
			this.label19.Name = "label19";
			this.label19.Size = new System.Drawing.Size(261, 18);
			this.label19.TabIndex = 2;
			this.label19.Text = "\"From\" E-Mail Address:";
			// 
			// smtpserver
			// 
			this.smtpserver.Location = new System.Drawing.Point(16, 32);
			this.smtpserver.Name = "smtpserver";
			this.smtpserver.Size = new System.Drawing.Size(305, 20);
			this.smtpserver.TabIndex = 1;
			this.smtpserver.Text = "";
			// 
			// label18
			// 
			this.label18.Location = new System.Drawing.Point(16, 16);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(261, 18);
			this.label18.TabIndex = 0;
			this.label18.Text = "SMTP Server:";
			// 
			// SaveConfig
			// 
			this.SaveConfig.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.SaveConfig.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.SaveConfig.Location = new System.Drawing.Point(480, 304);
			this.SaveConfig.Name = "SaveConfig";
			this.SaveConfig.Size = new System.Drawing.Size(72, 24);
			this.SaveConfig.TabIndex = 2;
			this.SaveConfig.Text = "Save";
			this.SaveConfig.Click += new System.EventHandler(this.SaveConfig_Click);
			// 
			// logging
			// 
			this.logging.Controls.Add(this.groupBox2);
			this.logging.Controls.Add(this.groupBox1);
			this.logging.Location = new System.Drawing.Point(528, 64);
			this.logging.Name = "logging";
			this.logging.Size = new System.Drawing.Size(368, 288);
			this.logging.TabIndex = 10;
			this.logging.Visible = false;
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.label7);
			this.groupBox2.Controls.Add(this.LogLines);
			this.groupBox2.Controls.Add(this.label6);
			this.groupBox2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBox2.Location = new System.Drawing.Point(8, 10);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(352, 75);
			this.groupBox2.TabIndex = 7;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Local Log Output";
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(114, 49);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(56, 16);
			this.label7.TabIndex = 1;
			this.label7.Text = "lines";
			// 
			// LogLines
			// 
			this.LogLines.Location = new System.Drawing.Point(7, 47);
			this.LogLines.Name = "LogLines";
			this.LogLines.TabIndex = 1;
			this.LogLines.Text = "100";
			// 
			// label6
			// 
			this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label6.Location = new System.Drawing.Point(8, 27);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(328, 18);
			this.label6.TabIndex = 2;
			this.label6.Text = "Keep a maximum of that many lines in the log window";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.radioSplitLog);
			this.groupBox1.Controls.Add(this.radioSingleLog);
			this.groupBox1.Controls.Add(this.ckLogToFile);
			this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBox1.Location = new System.Drawing.Point(8, 91);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(353, 89);
			this.groupBox1.TabIndex = 6;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Logging to File";
			// 
			// radioSplitLog
			// 
			this.radioSplitLog.Location = new System.Drawing.Point(7, 61);
			this.radioSplitLog.Name = "radioSplitLog";
			this.radioSplitLog.Size = new System.Drawing.Size(276, 20);
			this.radioSplitLog.TabIndex = 5;
			this.radioSplitLog.Text = "Split log files per days";
			// 
			// radioSingleLog
			// 
			this.radioSingleLog.Location = new System.Drawing.Point(7, 45);
			this.radioSingleLog.Name = "radioSingleLog";
			this.radioSingleLog.Size = new System.Drawing.Size(274, 20);
			this.radioSingleLog.TabIndex = 4;
			this.radioSingleLog.Text = "Use a single log file";
			// 
			// ckLogToFile
			// 
			this.ckLogToFile.Location = new System.Drawing.Point(6, 21);
			this.ckLogToFile.Name = "ckLogToFile";
			this.ckLogToFile.Size = new System.Drawing.Size(107, 17);
			this.ckLogToFile.TabIndex = 3;
			this.ckLogToFile.Text = "Log to file";
			// 
			// node_testing
			// 
			this.node_testing.Controls.Add(this.label5);
			this.node_testing.Controls.Add(this.label4);
			this.node_testing.Controls.Add(this.QueryTimerIntervalSetting);
			this.node_testing.Location = new System.Drawing.Point(512, 72);
			this.node_testing.Name = "node_testing";
			this.node_testing.Size = new System.Drawing.Size(368, 288);
			this.node_testing.TabIndex = 9;
			this.node_testing.Visible = false;
			// 
			// label5
			// 
			this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label5.Location = new System.Drawing.Point(6, 8);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(328, 18);
			this.label5.TabIndex = 2;
			this.label5.Text = "Maintained interval between queries:";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(63, 28);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(56, 16);
			this.label4.TabIndex = 1;
			this.label4.Text = "seconds";
			// 
			// QueryTimerIntervalSetting
			// 
			this.QueryTimerIntervalSetting.Location = new System.Drawing.Point(9, 26);
			this.QueryTimerIntervalSetting.Name = "QueryTimerIntervalSetting";
			this.QueryTimerIntervalSetting.Size = new System.Drawing.Size(50, 20);
			this.QueryTimerIntervalSetting.TabIndex = 0;
			this.QueryTimerIntervalSetting.Text = "";
			this.QueryTimerIntervalSetting.TextChanged += new System.EventHandler(this.QueryTimerIntervalSetting_TextChanged);
			// 
			// configTree
			// 
			this.configTree.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left);
			this.configTree.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.configTree.FullRowSelect = true;
			this.configTree.HideSelection = false;
			this.configTree.HotTracking = true;
			this.configTree.ImageIndex = -1;
			this.configTree.Location = new System.Drawing.Point(8, 8);
			this.configTree.Name = "configTree";
			this.configTree.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
				new System.Windows.Forms.TreeNode("Reference Behaviours"),
				new System.Windows.Forms.TreeNode("Notification", new System.Windows.Forms.TreeNode[] {
															 new System.Windows.Forms.TreeNode("Addresses"),
															 new System.Windows.Forms.TreeNode("Email Options")}),
				new System.Windows.Forms.TreeNode("Logging"),
				new System.Windows.Forms.TreeNode("Node Testing"),
				new System.Windows.Forms.TreeNode("License")});
			this.configTree.Scrollable = false;
			this.configTree.SelectedImageIndex = -1;
			this.configTree.Size = new System.Drawing.Size(168, 320);
			this.configTree.TabIndex = 3;
			this.configTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.configTree_AfterSelect);
			// 
			// addresses
			// 
			this.addresses.Controls.Add(this.smsadd);
			this.addresses.Controls.Add(this.label9);
			this.addresses.Controls.Add(this.emailadd);
			this.addresses.Controls.Add(this.label8);
			this.addresses.Location = new System.Drawing.Point(384, 168);
			this.addresses.Name = "addresses";
			this.addresses.Size = new System.Drawing.Size(368, 288);
			this.addresses.TabIndex = 10;
			this.addresses.Visible = false;
			// 
			// smsadd
			// 
			this.smsadd.Location = new System.Drawing.Point(10, 167);
			this.smsadd.Multiline = true;
			this.smsadd.Name = "smsadd";
			this.smsadd.Size = new System.Drawing.Size(351, 109);
			this.smsadd.TabIndex = 3;
			this.smsadd.Text = "textBox2";
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(9, 149);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(176, 18);
			this.label9.TabIndex = 2;
			this.label9.Text = "SMS Addresses";
			// 
			// emailadd
			// 
			this.emailadd.Location = new System.Drawing.Point(10, 25);
			this.emailadd.Multiline = true;
			this.emailadd.Name = "emailadd";
			this.emailadd.Size = new System.Drawing.Size(351, 109);
			this.emailadd.TabIndex = 1;
			this.emailadd.Text = "textBox1";
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(9, 7);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(176, 18);
			this.label8.TabIndex = 0;
			this.label8.Text = "Email Addresses";
			// 
			// notification
			// 
			this.notification.Controls.Add(this.groupBox3);
			this.notification.Location = new System.Drawing.Point(408, 152);
			this.notification.Name = "notification";
			this.notification.Size = new System.Drawing.Size(368, 288);
			this.notification.TabIndex = 11;
			this.notification.Visible = false;
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.fullDownSMS);
			this.groupBox3.Controls.Add(this.fullDownEmail);
			this.groupBox3.Controls.Add(this.label11);
			this.groupBox3.Controls.Add(this.partlyDownSMS);
			this.groupBox3.Controls.Add(this.partlyDownEmail);
			this.groupBox3.Controls.Add(this.label10);
			this.groupBox3.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBox3.Location = new System.Drawing.Point(9, 10);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(353, 133);
			this.groupBox3.TabIndex = 0;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Notifications behaviours";
			// 
			// fullDownSMS
			// 
			this.fullDownSMS.Location = new System.Drawing.Point(143, 95);
			this.fullDownSMS.Name = "fullDownSMS";
			this.fullDownSMS.Size = new System.Drawing.Size(128, 18);
			this.fullDownSMS.TabIndex = 5;
			this.fullDownSMS.Text = "Send an SMS";
			// 
			// fullDownEmail
			// 
			this.fullDownEmail.Location = new System.Drawing.Point(14, 95);
			this.fullDownEmail.Name = "fullDownEmail";
			this.fullDownEmail.Size = new System.Drawing.Size(128, 18);
			this.fullDownEmail.TabIndex = 4;
			this.fullDownEmail.Text = "Send an Email";
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(12, 78);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(295, 16);
			this.label11.TabIndex = 3;
			this.label11.Text = "When ALL the ports of a node are unreacheable...";
			// 
			// partlyDownSMS
			// 
			this.partlyDownSMS.Location = new System.Drawing.Point(144, 36);
			this.partlyDownSMS.Name = "partlyDownSMS";
			this.partlyDownSMS.Size = new System.Drawing.Size(128, 18);
			this.partlyDownSMS.TabIndex = 2;
			this.partlyDownSMS.Text = "Send an SMS";
			// 
			// partlyDownEmail
			// 
			this.partlyDownEmail.Location = new System.Drawing.Point(14, 37);
			this.partlyDownEmail.Name = "partlyDownEmail";
			this.partlyDownEmail.Size = new System.Drawing.Size(128, 18);
			this.partlyDownEmail.TabIndex = 1;
			this.partlyDownEmail.Text = "Send an Email";
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(11, 19);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(295, 16);
			this.label10.TabIndex = 0;
			this.label10.Text = "When SOME ports of a node are unreacheable...";
			// 
			// license
			// 
			this.license.Controls.Add(this.register_Group);
			this.license.Controls.Add(this.groupBox4);
			this.license.Location = new System.Drawing.Point(184, 8);
			this.license.Name = "license";
			this.license.Size = new System.Drawing.Size(368, 288);
			this.license.TabIndex = 12;
			this.license.Visible = false;
			// 
			// register_Group
			// 
			this.register_Group.Controls.Add(this.licenseLink);
			this.register_Group.Controls.Add(this.registerBtn);
			this.register_Group.Controls.Add(this.reg_Email);
			this.register_Group.Controls.Add(this.label13);
			this.register_Group.Controls.Add(this.label12);
			this.register_Group.Controls.Add(this.label14);
			this.register_Group.Controls.Add(this.reg_Sn);
			this.register_Group.Controls.Add(this.reg_Name);
			this.register_Group.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.register_Group.Location = new System.Drawing.Point(9, 3);
			this.register_Group.Name = "register_Group";
			this.register_Group.Size = new System.Drawing.Size(352, 177);
			this.register_Group.TabIndex = 6;
			this.register_Group.TabStop = false;
			this.register_Group.Text = "Register";
			// 
			// licenseLink
			// 
			this.licenseLink.Location = new System.Drawing.Point(16, 152);
			this.licenseLink.Name = "licenseLink";
			this.licenseLink.Size = new System.Drawing.Size(240, 16);
			this.licenseLink.TabIndex = 7;
			this.licenseLink.TabStop = true;
			this.licenseLink.Text = "Click here for licensing information";
			this.licenseLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.licenseLink_LinkClicked);
			// 
			// registerBtn
			// 
			this.registerBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.registerBtn.Location = new System.Drawing.Point(272, 144);
			this.registerBtn.Name = "registerBtn";
			this.registerBtn.Size = new System.Drawing.Size(72, 24);
			this.registerBtn.TabIndex = 6;
			this.registerBtn.Text = "Register";
			this.registerBtn.Click += new System.EventHandler(this.registerBtn_Click);
			// 
			// reg_Email
			// 
			this.reg_Email.Location = new System.Drawing.Point(16, 40);
			this.reg_Email.Name = "reg_Email";
			this.reg_Email.Size = new System.Drawing.Size(237, 20);
			this.reg_Email.TabIndex = 3;
			this.reg_Email.Text = "";
			// 
			// label13
			// 
			this.label13.Location = new System.Drawing.Point(16, 64);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(64, 16);
			this.label13.TabIndex = 1;
			this.label13.Text = "Name:";
			// 
			// label12
			// 
			this.label12.Location = new System.Drawing.Point(16, 24);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(112, 16);
			this.label12.TabIndex = 0;
			this.label12.Text = "E-Mail address:";
			// 
			// label14
			// 
			this.label14.Location = new System.Drawing.Point(16, 104);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(96, 16);
			this.label14.TabIndex = 2;
			this.label14.Text = "Serial Number";
			// 
			// reg_Sn
			// 
			this.reg_Sn.Location = new System.Drawing.Point(16, 120);
			this.reg_Sn.Name = "reg_Sn";
			this.reg_Sn.Size = new System.Drawing.Size(237, 20);
			this.reg_Sn.TabIndex = 5;
			this.reg_Sn.Text = "";
			// 
			// reg_Name
			// 
			this.reg_Name.Location = new System.Drawing.Point(16, 80);
			this.reg_Name.Name = "reg_Name";
			this.reg_Name.Size = new System.Drawing.Size(237, 20);
			this.reg_Name.TabIndex = 4;
			this.reg_Name.Text = "";
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.label_regver);
			this.groupBox4.Controls.Add(this.label_regto);
			this.groupBox4.Controls.Add(this.label16);
			this.groupBox4.Controls.Add(this.label15);
			this.groupBox4.Controls.Add(this.button1);
			this.groupBox4.Controls.Add(this.label17);
			this.groupBox4.Controls.Add(this.textBox2);
			this.groupBox4.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBox4.Location = new System.Drawing.Point(10, 182);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(352, 67);
			this.groupBox4.TabIndex = 7;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "Information";
			// 
			// label_regver
			// 
			this.label_regver.Location = new System.Drawing.Point(136, 40);
			this.label_regver.Name = "label_regver";
			this.label_regver.Size = new System.Drawing.Size(200, 16);
			this.label_regver.TabIndex = 10;
			// 
			// label_regto
			// 
			this.label_regto.Location = new System.Drawing.Point(136, 24);
			this.label_regto.Name = "label_regto";
			this.label_regto.Size = new System.Drawing.Size(200, 16);
			this.label_regto.TabIndex = 9;
			// 
			// label16
			// 
			this.label16.Location = new System.Drawing.Point(16, 40);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(104, 16);
			this.label16.TabIndex = 8;
			this.label16.Text = "Registered version:";
			// 
			// label15
			// 
			this.label15.Location = new System.Drawing.Point(16, 24);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(104, 16);
			this.label15.TabIndex = 7;
			this.label15.Text = "Registered to:";
			// 
			// button1
			// 
			this.button1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.button1.Location = new System.Drawing.Point(272, 144);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(72, 24);
			this.button1.TabIndex = 6;
			this.button1.Text = "Register";
			// 
			// label17
			// 
			this.label17.Location = new System.Drawing.Point(8, 104);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(96, 16);
			this.label17.TabIndex = 2;
			this.label17.Text = "Serial Number";
			// 
			// textBox2
			// 
			this.textBox2.Location = new System.Drawing.Point(8, 120);
			this.textBox2.Name = "textBox2";
			this.textBox2.Size = new System.Drawing.Size(237, 20);
			this.textBox2.TabIndex = 5;
			this.textBox2.Text = "";
			// 
			// QueryTimer
			// 
			this.QueryTimer.Enabled = true;
			this.QueryTimer.Interval = 1000;
			this.QueryTimer.Tick += new System.EventHandler(this.QueryTimer_Tick);
			// 
			// AutoResume
			// 
			this.AutoResume.Interval = 1000;
			this.AutoResume.Tick += new System.EventHandler(this.AutoResume_Tick);
			// 
			// HeaderImages
			// 
			this.HeaderImages.ImageSize = new System.Drawing.Size(32, 32);
			this.HeaderImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("HeaderImages.ImageStream")));
			this.HeaderImages.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// notifyIcon
			// 
			this.notifyIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon.Icon")));
			this.notifyIcon.Text = "UpServe";
			this.notifyIcon.Visible = true;
			this.notifyIcon.DoubleClick += new System.EventHandler(this.notifyIcon_Click);
			this.notifyIcon.Click += new System.EventHandler(this.notifyIcon_Click);
			// 
			// demoTimer
			// 
			this.demoTimer.Interval = 1000;
			this.demoTimer.Tick += new System.EventHandler(this.demoTimer_Tick);
			// 
			// demoLabel
			// 
			this.demoLabel.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.demoLabel.Location = new System.Drawing.Point(8, 416);
			this.demoLabel.Name = "demoLabel";
			this.demoLabel.Size = new System.Drawing.Size(560, 16);
			this.demoLabel.TabIndex = 2;
			this.demoLabel.TabStop = true;
			this.demoLabel.Text = "-";
			this.demoLabel.Visible = false;
			this.demoLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.demoLabel_LinkClicked);
			// 
			// MainForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(236)), ((System.Byte)(233)), ((System.Byte)(216)));
			this.ClientSize = new System.Drawing.Size(584, 432);
			this.Controls.Add(this.demoLabel);
			this.Controls.Add(this.tabs);
			this.Controls.Add(this.HeaderPanel);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimumSize = new System.Drawing.Size(592, 464);
			this.Name = "MainForm";
			this.Text = "Upserve";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.MainForm_Closing);
			this.Load += new System.EventHandler(this.MainForm_Load);
			this.Activated += new System.EventHandler(this.MainForm_Activated);
			this.Deactivate += new System.EventHandler(this.MainForm_Deactivate);
			this.HeaderPanel.ResumeLayout(false);
			this.tabs.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).EndInit();
			this.tabPage2.ResumeLayout(false);
			this.groupBox5.ResumeLayout(false);
			this.tabPage3.ResumeLayout(false);
			this.tabPage4.ResumeLayout(false);
			this.reference_behaviours.ResumeLayout(false);
			this.email_options.ResumeLayout(false);
			this.logging.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.node_testing.ResumeLayout(false);
			this.addresses.ResumeLayout(false);
			this.notification.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.license.ResumeLayout(false);
			this.register_Group.ResumeLayout(false);
			this.groupBox4.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			Application.EnableVisualStyles();
			Application.DoEvents();
			// Runs the message loop on this single-threaded apartment thread, which Windows Forms
			// controls require, until the form closes.
			Application.Run(new MainForm());
		}

		/// <summary>
		/// Checks the stored license, loads settings and then builds the grid table. Assigning
		/// DataSource last is what makes the run-once guard below hold.
		/// </summary>
		private void MainForm_Load(object sender, System.EventArgs e)
		{
			// Mono raises Load again each time it recreates the window (ShowInTaskbar); run it once
			if( dataGrid1.DataSource != null ) return;
			// Check the license
			IniFile ini = new IniFile("config.ini");
			// The three values are checked together by ckSerial, which also sets swPro, and swPro
			// chooses the edition label below.
			string sn_mysn = ini.IniReadValue("general", "license_serial");
			string sn_myname = ini.IniReadValue("general", "license_name");
			string sn_myemail = ini.IniReadValue("general", "license_email");

			if( ckSerial(sn_myemail, sn_myname, sn_mysn) == true )
			{
				reg_Email.Text = sn_myemail;
				reg_Name.Text = sn_myname;
				reg_Sn.Text = sn_mysn;


				// Once a valid license is shown, the registration fields are locked so they cannot
				// be edited or submitted again.
				reg_Email.Enabled = false;
				reg_Name.Enabled = false;
				reg_Sn.Enabled = false;
				registerBtn.Enabled = false;
				licenseLink.Visible = false;


				label_regto.Text = sn_myname;
				label_regver.Text = (swPro == true ? "UPServe Pro" : "UPServe Lite");
			}
			else 
			{
				label_regto.Text = "Not Available";
				label_regver.Text = "Evaluation Version";
				// Start the clock for the evaluation version
				demoTimer.Enabled = true;
				demoLabel.Visible = true;
			}


			
			// LoadConfigs runs before the first doLog, so the saved line limit and file logging
			// settings apply to that entry too.
			LoadConfigs();
			doLog("Application Started");
			DataTable dtA = CreateDataTableA();
			dataGrid1.DataSource = dtA;
		}

		/// <summary>
		/// Speaks SMTP by hand on port 25 of the configured server. Reads the greeting, and one reply
		/// line after each command before writing the next. A failed connect (SocketException), a
		/// failed read or write (IOException) and an InvalidOperationException are logged and give
		/// false, so the monitoring thread goes on.
		/// </summary>
		private bool Sendmail(string to, string subject, string body)
		{
			// Recipients come from text split on '\n', so a line keeps the '\r' of its CRLF; both
			// are removed here before the address goes into RCPT TO.
			to = to.Replace("\n", "");
			to = to.Replace("\r", "");

			string CRLF = "\r\n";
			string data;
			Byte[] aBytes;
			
			TcpClient client = null;
			try
			{
				// The SMTP port is fixed at 25. A refused or unreachable server raises
				// SocketException, which is logged below.
				client = new System.Net.Sockets.TcpClient(smtpserver.Text, 25);
				NetworkStream stream = client.GetStream();
				StreamReader reader = new StreamReader(stream);
				// The server speaks first. Its greeting must be read before HELO, or the replies
				// would fall out of step with the commands.
				reader.ReadLine();

				//Introduce ourselves
				data = "HELO server " + CRLF;
				aBytes = System.Text.Encoding.ASCII.GetBytes(data);
				stream.Write(aBytes, 0, aBytes.Length);
				// Each reply is read so that the next command follows it, but its text is not
				// examined.
				reader.ReadLine();

				//Who's the mail from?
				data = "MAIL FROM: <" + fromemail.Text + ">" + CRLF;
				aBytes = System.Text.Encoding.ASCII.GetBytes(data);
				stream.Write(aBytes, 0, aBytes.Length);
				reader.ReadLine();
			
				//Who's the mail to?
				data = "RCPT TO: <" + to + ">" + CRLF;
				aBytes = System.Text.Encoding.ASCII.GetBytes(data);
				stream.Write(aBytes, 0, aBytes.Length);
				reader.ReadLine();

				//The mail content
				data = "DATA " + CRLF;
				aBytes = System.Text.Encoding.ASCII.GetBytes(data);
				stream.Write(aBytes, 0, aBytes.Length);
				reader.ReadLine();

				//The mail message body
				data = "SUBJECT: " + subject + CRLF + body + CRLF + "." + CRLF;
				// Sends the Subject header, the body, and then a line holding a single dot. That
				// dot line ends the DATA section.
				aBytes = System.Text.Encoding.ASCII.GetBytes(data);
				stream.Write(aBytes, 0, aBytes.Length);
				reader.ReadLine();

				//end the sending
				data = "QUIT " + CRLF;
				aBytes = System.Text.Encoding.ASCII.GetBytes(data);
				stream.Write(aBytes, 0, aBytes.Length);
				reader.ReadLine();

				stream.Close();
				reader.Close();
				// Success here means every command was written and a reply line was read for each
				// one.
				return true;
			}
			catch(InvalidOperationException e) 
			{
				doLog("Error sending mail: " + e.ToString());
			}
			catch(SocketException e) 
			{
				doLog("Error sending mail: " + e.ToString());
			}
			catch(IOException e)
			{
				doLog("Error sending mail: " + e.ToString());
			}
			finally
			{
				// Also closes the connection when a command fails half way
				if( client != null ) client.Close();
			}
			return false;
		}

		private void LoadConfigs()
		{
			IniFile MyIni = new IniFile("config.ini");
			// queryinterval is stored in milliseconds, as SaveConfigs writes it.
			QueryTimer.Interval = Convert.ToInt32(MyIni.IniReadValue("general","queryinterval"));
			// Shown in whole seconds. Setting the box raises its TextChanged handler, which
			// multiplies back: 5000 ms shows as 5 and stays 5000, while 2500 shows as 2 and
			// becomes 2000.
			QueryTimerIntervalSetting.Text = Convert.ToString(QueryTimer.Interval/1000);
			LogLines.Text = MyIni.IniReadValue("general", "loglines");
			// Each flag is only switched on for "1". Any other value leaves the unchecked state
			// set by the designer.
			if( MyIni.IniReadValue("general","logtofile") == "1" ) ckLogToFile.Checked = true;
			if( MyIni.IniReadValue("general","logmethod") == "single" )
			{ 
				radioSingleLog.Checked = true; 
				radioSplitLog.Checked = false; 
			} 
			else 
			{
				radioSingleLog.Checked = false; 
				radioSplitLog.Checked = true; 
			}

			// Addresses are kept on one ini line joined by '|'. For example, "a@x|b@y" shows as
			// two lines in the box.
			emailadd.Text = MyIni.IniReadValue("notification","email").Replace("|","\r\n");
			smsadd.Text = MyIni.IniReadValue("notification","sms").Replace("|","\r\n");

			if( MyIni.IniReadValue("notification","lowdown_email") == "1" ) partlyDownEmail.Checked = true;
			if( MyIni.IniReadValue("notification","lowdown_sms") == "1" ) partlyDownSMS.Checked = true;
			if( MyIni.IniReadValue("notification","highdown_email") == "1" ) fullDownEmail.Checked = true;
			if( MyIni.IniReadValue("notification","highdown_sms") == "1" ) fullDownSMS.Checked = true;
			
			string references = MyIni.IniReadValue("general","references");
			// Empty pieces are skipped, including the one after the trailing '|' that SaveConfigs
			// writes.
			string[] rlist = references.Split('|');
			int i;
			for(i=0;i<rlist.Length;i++) if( rlist[i] != "" ) referenceList.Items.Add(rlist[i]);
	
			if( MyIni.IniReadValue("notification","test_references") == "1" ) refTest.Checked = true;
	
			smtpserver.Text = MyIni.IniReadValue("email","smtp");
			fromemail.Text = MyIni.IniReadValue("email","from");
		}

		private void SaveConfigs()
		{
			IniFile MyIni = new IniFile("config.ini");
			// Takes the interval from the timer, not from the box, so text in the box that is not
			// a valid number saves the last valid interval.
			MyIni.IniWriteValue("general","queryinterval",QueryTimer.Interval.ToString());
			MyIni.IniWriteValue("general","loglines",LogLines.Text);
			if( ckLogToFile.Checked == true ) MyIni.IniWriteValue("general","logtofile","1");
			else MyIni.IniWriteValue("general","logtofile","0");
			if( radioSingleLog.Checked == true ) MyIni.IniWriteValue("general","logmethod","single");
			else MyIni.IniWriteValue("general","logmethod","split");

			// CRLF is turned into LF first, so each line break becomes a single '|'. For example,
			// "a\r\nb" is saved as "a|b".
			MyIni.IniWriteValue("notification", "email", emailadd.Text.Replace("\r\n","\n").Replace("\n","|"));
			MyIni.IniWriteValue("notification", "sms", smsadd.Text.Replace("\r\n","\n").Replace("\n","|"));

			MyIni.IniWriteValue("notification","lowdown_email",(partlyDownEmail.Checked == true)?"1":"0");
			MyIni.IniWriteValue("notification","lowdown_sms",(partlyDownSMS.Checked == true)?"1":"0");

			MyIni.IniWriteValue("notification","highdown_email",(fullDownEmail.Checked == true)?"1":"0");
			MyIni.IniWriteValue("notification","highdown_sms",(fullDownSMS.Checked == true)?"1":"0");

			string referenceStorage = "";
			int i;
			// Every reference is followed by '|', so the stored value ends with one; LoadConfigs
			// drops the empty piece this leaves.
			for(i=0;i<referenceList.Items.Count;i++) referenceStorage = referenceStorage + referenceList.Items[i].ToString() + "|";
			MyIni.IniWriteValue("general","references",referenceStorage);
	
			MyIni.IniWriteValue("notification","test_references",(refTest.Checked == true)?"1":"0");
	
			MyIni.IniWriteValue("email","smtp",smtpserver.Text);
			MyIni.IniWriteValue("email","from",fromemail.Text);
		}

		/// <summary>
		/// Builds the grid table and fills it from the observe/objects ini value. The last two
		/// integer columns hold the counters that NodeTest uses to choose hosts and count failures.
		/// </summary>
		private System.Data.DataTable CreateDataTableA()
		{
			DataTable dtA = new DataTable("A");
			DataColumn dc = new DataColumn();
			
			dc.DataType = System.Type.GetType("System.String");
			dc.ColumnName = "Object Name";
			dc.AutoIncrement  = false;
			dc.Caption  = "Object Name";
			dc.ReadOnly = false;
			dc.Unique  = false;
			dtA.Columns.Add(dc);

			dc = new DataColumn();
			dc.DataType = System.Type.GetType("System.String");
			dc.ColumnName = "Address";
			dc.AutoIncrement  = false;
			dc.Caption  = "Address" ;
			dc.ReadOnly = false;
			dc.Unique  = false;
			dtA.Columns.Add(dc);

			dc = new DataColumn();
			dc.DataType = System.Type.GetType("System.String");
			dc.ColumnName = "Ports";
			dc.AutoIncrement  = false;
			dc.Caption  = "Ports" ;
			dc.ReadOnly = false;
			dc.Unique  = false;
			dtA.Columns.Add(dc);

			dc = new DataColumn();
			dc.DataType = System.Type.GetType("System.String");
			dc.ColumnName = "Last Query";
			dc.AutoIncrement  = false;
			dc.Caption  = "Last Query";
			dc.ReadOnly = false;
			// The defaults match the values set for loaded rows below, so rows typed into the grid
			// start the same way.
			dc.DefaultValue = "Never";
			dc.Unique  = false;
			dtA.Columns.Add(dc);

			dc = new DataColumn();
			dc.DataType = System.Type.GetType("System.String");
			dc.ColumnName = "Status";
			dc.AutoIncrement  = false;
			dc.Caption  = "Status";
			dc.ReadOnly = false;
			dc.DefaultValue = "N/A";
			dc.Unique  = false;
			dtA.Columns.Add(dc);

			dc = new DataColumn();
			dc.DataType = System.Type.GetType("System.String");
			dc.ColumnName = "Latency";
			dc.AutoIncrement  = false;
			dc.Caption  = "Latency";
			dc.ReadOnly = false;
			dc.DefaultValue = "N/A";
			dc.Unique  = false;
			dtA.Columns.Add(dc);

			dc = new DataColumn();
			dc.DataType = System.Type.GetType("System.Int32");
			// Number of test runs this row has had. NodeTest tests the row with the lowest value,
			// which rotates testing across the hosts.
			dc.ColumnName = "QOrder";
			dc.AutoIncrement  = false;
			dc.Caption  = "QOrder";
			dc.ReadOnly = false;
			dc.DefaultValue = 0;
			dc.Unique  = false;
			dtA.Columns.Add(dc);

			dc = new DataColumn();
			dc.DataType = System.Type.GetType("System.Int32");
			// Failure counter. A failed port raises it by one and a connected port lowers it;
			// reaching the row's port count marks the server down.
			dc.ColumnName = "DCount";
			dc.AutoIncrement  = false;
			dc.Caption  = "DCount";
			dc.ReadOnly = false;
			dc.DefaultValue = 0;
			dc.Unique  = false;
			dtA.Columns.Add(dc);

			doLog("Loading objects list");



			DataRow dr;


			IniFile MyIni = new IniFile("config.ini");
			string objects = MyIni.IniReadValue("observe","objects");
			string[] record = objects.Split('|');
			int i;
			for(i=0;i<record.Length;i++)
			{
				if( record[i] != "" )
				{
					string[] values = record[i].Split(';');
					dr = dtA.NewRow();
					dr["Object Name"] = values[0];
					dr["Address"] = values[1];
					dr["Ports"] = values[2];
					// Status fields and counters are not saved, so every object starts again
					// untested and tied at zero.
					dr["Last Query"]= "Never";
					dr["Status"] = "N/A";
					dr["Latency"] = "N/A";
					dr["QOrder"] = 0;
					dr["DCount"] = 0;
					dtA.Rows.Add(dr);
				}
			}

			return dtA;
		}

		/// <summary>
		/// Saves the object list whenever the current cell moves. Only columns 0 to 2 are written,
		/// so status, latency and the counters are not kept.
		/// </summary>
		private void dataGrid_CellChanged(object sender, System.EventArgs e)
		{
			// Saving changes
			dataGrid1.CaptionText = "Objects list changed, saving...";
			IniFile MyIni = new IniFile("config.ini");
			string objectsConfig = null;
			int i;
			// The table's view holds every object, also those scrolled out of sight, and no new-row line.
			// objectsConfig starts as null, and C# concatenation treats null as "".
			for(i=0;i<((DataTable)dataGrid1.DataSource).DefaultView.Count;i++)
			{
				objectsConfig = objectsConfig + dataGrid1[i,0] + ";" + dataGrid1[i,1] + ";" + dataGrid1[i,2] + "|";
			}
			MyIni.IniWriteValue("observe","objects",objectsConfig);
			dataGrid1.CaptionText = "Changes Saved";
		}

		private void RemSelected_Click(object sender, System.EventArgs e)
		{
			// The grid shows the table's default view, so its row numbers are the view's.
			DataView view = ((DataTable)dataGrid1.DataSource).DefaultView;
			// Walks backwards, so deleting row i does not shift rows that have not been checked
			// yet.
			for(int i=view.Count-1;i>=0;i--) if( dataGrid1.IsSelected(i) ) view.Delete(i);
			// Saves the shortened list right away through the same path that edits use.
			dataGrid_CellChanged(sender, e);
		}

		private void QueryTimer_Tick(object sender, System.EventArgs e)
		{
			// Mono does not repaint the grid for the cells that NodeTest sets
			dataGrid1.Invalidate();
			//We are not already executing testing
			if( threadActive == false ) {
				// Marked here, so a tick that comes before the thread runs starts no second test
				threadActive = true;
				// Starting a thread to process the testing
				this.thread = new Thread(new ThreadStart(this.NodeTest));
				// Making node testing thread the least prioritary
				this.thread.Priority = System.Threading.ThreadPriority.Lowest;
				// Run the thread
				this.thread.Start();
			}
		}

		private delegate void CellWrite(int row, int column, object value);

		/// <summary>
		/// Sets a cell of the grid on the thread that created it. NodeTest runs on its own thread and
		/// waits here until the change is made.
		/// </summary>
		private void SetCell(int row, int column, object value)
		{
			// Invoke is synchronous, so the worker thread waits until the UI thread has written
			// the cell before it reads or writes again.
			if( dataGrid1.InvokeRequired ) dataGrid1.Invoke(new CellWrite(SetCell), new object[]{row, column, value});
			else dataGrid1[row,column] = value;
		}

		/// <summary>
		/// Tests one host per run on the worker thread. It picks the least-queried row, marks it,
		/// waits a second, and tries each port in order. The first port that fails or is invalid
		/// ends the run, and every path ends by clearing threadActive.
		/// </summary>
		private void NodeTest()
		{
			// The table's view counts every object, also those below the visible rows, and not the
			// grid's empty new-row line
			if( ((DataTable)dataGrid1.DataSource).DefaultView.Count > 0 )
			{
				// Confirm that the query is now actively doing something
				threadActive = true; // Make sure we do not repeat another query

				// Host we are testing
				int hostToQuery = 0;
				// Holds the lowest QOrder found so far. firstIsSet makes the first real row set it
				// whatever its value.
				int leastQueries = 0;
				bool firstIsSet = false; // Make sure we checked the first host
				int i;

				for( i=0; i < ((DataTable)dataGrid1.DataSource).DefaultView.Count; i++ )
				{
					if( dataGrid1[i,6] != null ) // Skip the blank row added by the dataTable
					{
						// With <=, a tie goes to the later row. For QOrder values 2, 1, 1, row 2
						// is chosen.
						if( firstIsSet == false || Convert.ToInt32(dataGrid1[i,6]) <= leastQueries ) // Query host with the least requests
						{
							hostToQuery = i;
							leastQueries = Convert.ToInt32(dataGrid1[i,6]);
							firstIsSet = true;
						}
					}
				}

				// logval collects one "[port result]" entry per port tried and is written to the
				// log once at the end of the run.
				string logval = "Testing node " + dataGrid1[hostToQuery,1] + " - ";

				SetCell(hostToQuery,4,"Testing ...");
				// Raising the chosen row's count makes another row the least-queried one on the
				// next run.
				SetCell(hostToQuery,6,Convert.ToInt32(dataGrid1[hostToQuery,6])+1);

				// Waiting for one second between each test to avoid flooding
				System.Threading.Thread.Sleep(1000);

				// Needs a digit followed by a character that is not a comma. "80" and "22,80"
				// pass, while a single-digit list such as "8" or "8,9" is reported as malformed.
				if( Regex.IsMatch(dataGrid1[hostToQuery,2].ToString(), "[0-9][^,]") )
				{
					// For "80," the split gives "80" and "": port 80 is tested first, and then the
					// empty entry ends the run with ERROR [No Port].
					string[] hports = dataGrid1[hostToQuery,2].ToString().Split(',');
					int p;
					for( p=0; p < hports.Length; p++ )
					{
						// An empty, non-numeric or non-positive entry stops the run for this host with
						// an error status, and the ports after it are not tested.
						int port;
						if( hports[p] != "" && Int32.TryParse(hports[p], out port) && port > 0 )
						{
							logval = logval + "[" + hports[p] + " ";
							SetCell(hostToQuery,3,System.DateTime.Now.ToLongTimeString());
							TcpClient tcpclnt = new TcpClient();
							try 
							{
								tcpclnt.ReceiveTimeout = 1;
								tcpclnt.SendTimeout = 1;
								// DateTime ticks are 100 ns units, so dividing the difference by
								// 10000 gives milliseconds.
								long tcount = System.DateTime.Now.Ticks;
								tcpclnt.Connect(dataGrid1[hostToQuery,1].ToString(), port); 
								tcpclnt.Close();
								long curtcount = System.DateTime.Now.Ticks;
								// For example, 2,500,000 ticks between the two reads is written as
								// 250ms.
								SetCell(hostToQuery,5,((curtcount-tcount)/10000)+"ms");
								logval = logval + "OK]";
								// Decrement the alert fail counter
								if( Convert.ToInt32(dataGrid1[hostToQuery,7])>0 )
								{
									// Each port that connects lowers the fail counter by one, and
									// it is never taken below zero.
									SetCell(hostToQuery,7,(Convert.ToInt32(dataGrid1[hostToQuery,7]))-1);
								}
							}
							catch (Exception) 
							{ 
								// Connection failed on this port
								tcpclnt.Close();
								SetCell(hostToQuery,4,"FAILED [Port " + hports[p] + "]");
								logval = logval + "ERR]";
								SetCell(hostToQuery,7,Convert.ToInt32(dataGrid1[hostToQuery,7])+1); // Increment the alert fail counter

								// For ports "22,80" the first failure makes the count 1, which is
								// a partial-down report; a failure on a later run makes it 2,
								// which is SERVER DOWN.
								if( Convert.ToInt32(dataGrid1[hostToQuery,7])>=hports.Length )
								{
									SetCell(hostToQuery,4,"SERVER DOWN");
									// downReport runs here on the worker thread. Mail is sent
									// before this run ends, so no new test starts in the meantime.
									downReport(true, dataGrid1[hostToQuery,0].ToString(), hostToQuery);
								}
								else downReport(false, dataGrid1[hostToQuery,0].ToString(), hostToQuery);

								doLog (logval);
								// Dispose of the transverse - Stop testing the other ports
								threadActive = false;
								// Calling Abort on the thread running this method ends it with a
								// ThreadAbortException at this point, so the code after it is not
								// reached.
								thread.Abort();
								break;
							}
						}
						else 
						{
							logval = logval + "[No port to test]";
							SetCell(hostToQuery,4,"ERROR [No Port]");
							doLog (logval);
							// Dispose of the transverse - Stop testing the other ports
							threadActive = false;
							thread.Abort();
							break;
						}
					}
					// Reached only when every port connected, because each failure path aborts
					// before this line.
					SetCell(hostToQuery,4,"Success");
					doLog(logval);
					// Dispose of the transverse - Stop testing the other ports
					threadActive = false;
					thread.Abort();
				}
				else 
				{ 
					logval = logval + "Malformed port string";
					SetCell(hostToQuery,4,"MALFORMED PORT STRING");
					doLog(logval);
					// Dispose of the transverse - Stop testing the other ports
					threadActive = false;
					thread.Abort();
				}
			}
			else threadActive = false;
		}

		/// <summary>
		/// Sends the alert for a failed host. fulldown chooses between the "all ports" and "some
		/// ports" options, and each address line gets its own message through Sendmail.
		/// </summary>
		private void downReport(bool fulldown, string servername, int id)
		{
			// When reference testing is on, alerts go out only if at least one reference answers,
			// so no alert is sent while no reference can be reached either.
			if( refTest.Checked == false || (refTest.Checked == true && testReferences()==true ) )
			{
				// && binds tighter than ||, so this reads as (full down and full-down email on) or
				// (partly down and partly-down email on).
				if( fulldown == true && fullDownEmail.Checked == true || fulldown == false && partlyDownEmail.Checked == true )
				{
					// Each line of the box is one recipient; Sendmail strips the '\r' left by the
					// CRLF line breaks.
					string[] emailarr = emailadd.Text.Split('\n');
					int i;
					for(i=0;i<emailarr.Length;i++) 
					{
						if( Sendmail(emailarr[i],"Down Report","Server "+servername+" went "+(fulldown==true?"down":"partly down")) )
							doLog("Sent mail to "+emailarr[i]);
					}
				}

				if( fulldown == true && fullDownSMS.Checked == true || fulldown == false && partlyDownSMS.Checked == true )
				{
					string[] smsarr = smsadd.Text.Split('\n');
					int j;
					for(j=0;j<smsarr.Length;j++) 
					{
						if( Sendmail(smsarr[j],"Down report","Server "+servername+" went "+(fulldown==true?"down":"partly down")) )
							doLog("Sent sms to "+smsarr[j]);
					}

				}
			}

		}

		/// <summary>
		/// Tries a TCP connection to every "host:port" reference. It returns true if at least one
		/// connects, and false for an empty list or when all of them fail.
		/// </summary>
		private bool testReferences()
		{
			// Starts as "unavailable", and any successful connection clears it.
			bool referencesUnavailable = true;

			int i;
			
			for(i=0;i<referenceList.Items.Count;i++)
			{
				string refname = referenceList.Items[i].ToString();
				// Entries have the "address:port" form that addReference_Click builds.
				string[] refdata = refname.Split(':');
				TcpClient tcpclnt = new TcpClient();
				try
				{
					tcpclnt.ReceiveTimeout = 1;
					tcpclnt.SendTimeout = 1;
					tcpclnt.Connect(refdata[0], Convert.ToInt32(refdata[1])); 
					tcpclnt.Close();
					referencesUnavailable = false;
				}
				catch (Exception) { tcpclnt.Close(); }
			}
			if( referencesUnavailable == false )
			{
				doLog("References tested and available");
				return true;
			}
			else
			{
				doLog("References are unavailable");
				return false;
			}
		}

		/// <summary>
		/// Stops the query timer when the grid is clicked. The MouseDown that comes before it has
		/// already started the auto-resume countdown through PauseMonitor.
		/// </summary>
		private void dataGrid_Click(object sender, System.EventArgs e)
		{
			QueryTimer.Enabled = false;
			PauseTest.Text = "Resume Monitor";
		}

		private void dataGrid_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{		
			// Pausing test, for an amount of seconds
			PauseMonitor();
			
		}

		private void PauseTest_Click(object sender, System.EventArgs e)
		{
			// The button toggles, using the timer state as the source of truth for paused or
			// running.
			if( QueryTimer.Enabled == true ) PauseMonitor();
			else ResumeMonitor();
		}

		private void AutoResume_Tick(object sender, System.EventArgs e)
		{
			// Counts down once per second from 60 and resumes at zero; for example, the label
			// shows 59 after the first tick.
			if( autoResumeSecondsLeft > 0 ) 
			{
				autoResumeSecondsLeft--;
				StatusLabel.Text = "Resuming Monitor in " + autoResumeSecondsLeft + " Seconds";
			}
			else ResumeMonitor(); // No interation should happen within the elapsed time
		}

		/// <summary>
		/// The countdown is not reset here, only in ResumeMonitor, so pausing again while already
		/// paused keeps the seconds that are left.
		/// </summary>
		private void PauseMonitor()
		{
			QueryTimer.Enabled = false;
			PauseTest.Text = "Resume Monitor";
			HeaderLabel.Text = "Observed Objects (paused)";
			AutoResume.Enabled = true;
			doLog("Monitor paused [User request]");
		}
		/// <summary>
		/// Restarts testing and sets the countdown back to 60 ready for the next pause.
		/// </summary>
		private void ResumeMonitor()
		{
			QueryTimer.Enabled = true;
			PauseTest.Text = "Pause Monitor";
			HeaderLabel.Text = "Observed Objects";
			AutoResume.Enabled = false;
			autoResumeSecondsLeft = 60;
			StatusLabel.Text = "Monitoring...";
			doLog("Monitor resumed - now active");
		}

		private delegate void LogWrite(string logEntryValue);

		/// <summary>
		/// Adds a timestamped line to the log list and, if file logging is on, appends it to a
		/// file, reopening the file on each call.
		/// </summary>
		private void doLog(string logEntryValue)
		{
			// NodeTest logs from its own thread: the entry is made on the thread that created the list
			if( log.InvokeRequired ) { log.Invoke(new LogWrite(doLog), new object[]{logEntryValue}); return; }
			// We make it dynamic because the textarea control has
			// no autoscroll within our framework
			log.Items.Add(System.DateTime.Now.ToString() + " : " + logEntryValue);
			// Get our max log entries
			int logMax;
			// The limit is read from the box on every call. Text that is not a whole number keeps
			// 100.
			if( !Int32.TryParse(LogLines.Text, out logMax) ) logMax = 100;
			
			// Discard old log items
			if( log.Items.Count >= logMax ) log.Items.RemoveAt(0);

			// The file line carries its own timestamp, read separately from the one on the list
			// entry.
			if( ckLogToFile.Checked == true ) 
			{ 
				// Use only one log file
				if( radioSingleLog.Checked == true ) 
				{
					TextWriter tw = new StreamWriter("upserve.log", true);
					tw.WriteLine(System.DateTime.Now.ToString() + " : " + logEntryValue);
					tw.Close();
				}
				// Use a log file per day
				else
				{ 
					// Date.Ticks stays the same for the whole day, so each calendar day gets one
					// file named after the tick count of its midnight.
					long today = System.DateTime.Now.Date.Ticks;
					TextWriter tw = new StreamWriter(today.ToString() + ".log", true);
					tw.WriteLine(System.DateTime.Now.ToString() + " : " + logEntryValue);
					tw.Close();
				}
			}

		}

		private void tabs_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The header is chosen by the tab's caption text, so renaming a tab needs the matching
			// case changed; image indices 0 to 3 follow the tab order.
			switch(tabs.SelectedTab.Text)
			{
				case "Observe":
					HeaderLabel.Text = "Observed Objects";
					HeaderIcon.Image = HeaderImages.Images[0];
					break;
				case "References":
					HeaderLabel.Text = "References Nodes";
					HeaderIcon.Image = HeaderImages.Images[1];
					break;
				case "Logs":
					HeaderLabel.Text = "Activity Logs";
					HeaderIcon.Image = HeaderImages.Images[2];
					break;
				case "Configurations":
					HeaderLabel.Text = "System Configurations";
					HeaderIcon.Image = HeaderImages.Images[3];
					break;
			}
		}

		/// <summary>
		/// Settings are saved on every close, including the one triggered when the evaluation time
		/// runs out. The tray icon is disposed so it does not stay in the notification area.
		/// </summary>
		private void MainForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			SaveConfigs();
			if( thread != null ) thread.Abort();
			notifyIcon.Dispose();
		}

		private void QueryTimerIntervalSetting_TextChanged(object sender, System.EventArgs e)
		{
			// Seconds in the box become milliseconds: 5 becomes 5000. Text that is not a positive
			// number of seconds keeps the interval.
			int seconds;
			if( Int32.TryParse(QueryTimerIntervalSetting.Text, out seconds) && seconds > 0 && seconds <= Int32.MaxValue / 1000 ) QueryTimer.Interval = seconds * 1000;
		}

		/// <summary>
		/// Shows the panel whose Name matches the selected node's text and hides every other Panel
		/// on the tab. The tree and the Save button are not panels, so they stay visible.
		/// </summary>
		private void configTree_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			foreach(System.Windows.Forms.Control ctr in tabPage4.Controls)
			{
				// Spaces become underscores and letters are lowered: "Email Options" matches the
				// panel named email_options, and "Node Testing" matches node_testing.
				if( ctr.Name == configTree.SelectedNode.Text.Replace(" ","_").ToLower() )
				{
					ctr.Visible = true;
					// Designer positions differ for each panel, so the chosen one is moved and
					// sized to the area beside the tree.
					ctr.Width = 368;
					ctr.Height = 288;
					ctr.Left = 184;
					ctr.Top = 8;
				}
				else
					if( ctr.GetType().ToString() == "System.Windows.Forms.Panel" ) ctr.Visible = false;

			}
		}

		private void addReference_Click(object sender, System.EventArgs e)
		{
			// The entry is added only when both fields are filled. The fields are cleared and Save
			// is enabled either way.
			if( ReferenceAddress.Text != "" && referencePort.Text != "" ) referenceList.Items.Add(ReferenceAddress.Text + ":" + referencePort.Text);
			ReferenceAddress.Text = "";
			referencePort.Text = "";
			saveRef.Enabled = true;
		}



		private void removeReference_Click(object sender, System.EventArgs e)
		{
			int i;
			// Walks backwards through the checked items. Remove by text takes out the first item
			// equal to that text.
			for(i=referenceList.CheckedItems.Count-1;i>=0;i--)
				referenceList.Items.Remove(referenceList.CheckedItems[i].ToString());
			saveRef.Enabled = true;
		}

		private void SaveConfig_Click(object sender, System.EventArgs e)
		{
			this.SaveConfigs();
		}

		private void saveRef_Click(object sender, System.EventArgs e)
		{
			// Writes the whole configuration, not just the references, and then disables Save
			// until the list changes again.
			this.SaveConfigs();
			saveRef.Enabled = false;
		}

		/// <summary>
		/// Tests each reference on the UI thread and appends one result line per entry to refLog.
		/// The window does not respond while connections are pending.
		/// </summary>
		private void testRef_Click(object sender, System.EventArgs e)
		{
			refLog.Visible = true;
			testResume.Visible = true;

			string res = "";
			bool refresult = true;

			int i;
			for(i=0;i<referenceList.Items.Count;i++)
			{
				// Needs a colon after the first character. The text before the first colon is the
				// host and the text after it is the port.
				if( referenceList.Items[i].ToString().LastIndexOf(":") > 0 )
				{
					string refname = referenceList.Items[i].ToString();
					string[] refdata = refname.Split(':');
					try
					{
						TcpClient tcpclnt = new TcpClient();
						tcpclnt.Connect(refdata[0], Convert.ToInt32(refdata[1])); 
						tcpclnt.Close();
						res = "Successfully Tested Node " + refdata[0] + " on port " + refdata[1] + "\r\n";
						refLog.Text = refLog.Text + res;
					}
					catch (Exception ex)
					{
						res="Error on Node " + refdata[0] + " on port " + refdata[1] + ": " + ex.ToString() + "\r\n";
						refLog.Text = refLog.Text + res;
						refresult = false;
					}
				}
				else 
				{
					refLog.Text = refLog.Text + "Unable to test " + referenceList.Items[i].ToString() + " [Malformed address / port entry]\r\n";
					refresult = false;
				}
			}

			// One failed or malformed entry is enough to report that some references were
			// unreachable.
			if( refresult == true ) testResume.Text = "All reference nodes successfully tested";
			else testResume.Text = "Some reference nodes where unreacheable";
				

		}

		/// <summary>
		/// Hides the results and puts back the waiting text, ready for the next test.
		/// </summary>
		private void testResume_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			refLog.Visible=false;
			testResume.Visible=false;
			refLog.Text="";
			testResume.Text="Testing References - Please stand by";
		}


		private void ClearLogsButton_Click(object sender, System.EventArgs e)
		{
			log.Items.Clear();
		}

		private void SaveLogAs_Click(object sender, System.EventArgs e)
		{
			SaveFileDialog saveFileDialog1 = new SaveFileDialog();
   
			saveFileDialog1.Filter = "txt files (*.txt)|*.txt|Log files (*.log)|*.log|All files (*.*)|*.*";
			// FilterIndex is 1-based, so 2 preselects the "Log files (*.log)" filter.
			saveFileDialog1.FilterIndex = 2 ;
			saveFileDialog1.RestoreDirectory = true ;

			if(saveFileDialog1.ShowDialog() == DialogResult.OK)
			{
				// OpenFile gives the stream for the chosen file, and closing the writer also
				// closes that stream.
				TextWriter tw = new StreamWriter(saveFileDialog1.OpenFile());
				for(int i=0; i<log.Items.Count; i++ )
				{
					tw.WriteLine(log.Items[i].ToString());
				}
				tw.Close();
			}

		}

		/// <summary>
		/// Checks the entered details with ckSerial. On success it locks the fields, stores the
		/// three values in config.ini, and shows the edition that ckSerial selected.
		/// </summary>
		private void registerBtn_Click(object sender, System.EventArgs e)
		{
			// Checking serial number
			if( ckSerial(reg_Email.Text, reg_Name.Text, reg_Sn.Text) == true )
			{
				reg_Email.Enabled = false;
				reg_Name.Enabled = false;
				reg_Sn.Enabled = false;
				registerBtn.Enabled = false;
				licenseLink.Visible = false;
				// Save license in the config file
				IniFile MyIni = new IniFile("config.ini");
				// Saved so that MainForm_Load finds and checks the same values at the next start.
				MyIni.IniWriteValue("general", "license_serial", reg_Sn.Text);
				MyIni.IniWriteValue("general", "license_name", reg_Name.Text);
				MyIni.IniWriteValue("general", "license_email", reg_Email.Text);
				label_regto.Text = reg_Name.Text;
				label_regver.Text = (swPro == true ? "UPServe Pro" : "UPServe Lite");
				MessageBox.Show("Thank you for registering UPServe. The application is now unlocked.","Licensing");
			}
			else 
			{
				MessageBox.Show("Sorry, there has been an error trying to authenticate your registration information.","Licensing");
			}
		}
		// Checking serial number
		private bool ckSerial(string email, string name, string sn)
		{
			// Each expected serial is the MD5 hex of the email, the name and a fixed suffix, with
			// a different suffix for each edition.
			string mf = MD5( email + name + "LITE_LICENSE_SALT_PLACEHOLDER" );
			string pf = MD5( email + name + "PRO_LICENSE_SALT_PLACEHOLDER" );
			// MD5 returns uppercase hex, and the entered serial is uppercased first, so a
			// lowercase serial matches as well.
			if( sn.ToUpper().Equals(mf) ) 
			{
				swLite = true;
				swPro = false;
				swDemo = false;
				return true;
			}
			else if( sn.ToUpper().Equals(pf) ) 
			{
				swLite = false;
				swPro = true;
				swDemo = false;
				return true;
			}
			else 
			{
				swLite = false;
				swPro = true;
				swDemo = false;
				return false;
			}
		}

		// Encode MD5 License
		public static string MD5(string Text)
		{
			// Encoding.Default is the system code page, so for names outside ASCII the digest
			// depends on that setting.
			byte[] tBytes = System.Text.Encoding.Default.GetBytes(Text);
			try
			{
				MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
				byte[] bytValue, bytHash;
				bytValue = tBytes;
				bytHash = md5.ComputeHash(bytValue);
				string sTemp = "";
				foreach (byte b in bytHash)
				{
					// Each byte becomes two uppercase hex digits; 10 gives "0A", so the result is
					// always 32 characters.
					if (b < 16) sTemp += "0" + b.ToString("X");
					else sTemp += b.ToString("X");
				}
				return (sTemp);
			}
			catch { throw; }
		}

		private void licenseLink_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// Opens the licensing page through OpenLicensing.
			OpenLicensing("http://www.ixneno.com/upserve/licensing.php");
		}

		private void MainForm_Deactivate(object sender, System.EventArgs e)
		{
			// A minimized window leaves the taskbar, and the tray icon is then the way back to it.
			if( this.WindowState == FormWindowState.Minimized ) this.ShowInTaskbar = false;
		}

		private void MainForm_Activated(object sender, System.EventArgs e)
		{
			// The taskbar button comes back once the window is normal or maximized again.
			if( this.WindowState == FormWindowState.Maximized || this.WindowState == FormWindowState.Normal )
				this.ShowInTaskbar = true;
		}

		private void notifyIcon_Click(object sender, System.EventArgs e)
		{
			// Restores the window from the tray. Activated then puts it back in the taskbar.
			this.WindowState = FormWindowState.Normal;
			this.Activate();
		}

		private void demoTimer_Tick(object sender, System.EventArgs e)
		{
			int demoLimit = 3600; // 3600 seconds of demo - 60 minutes
			demoTicks++;
			// Closing here goes through MainForm_Closing, so settings are still saved when the
			// evaluation time ends.
			if( demoTicks == demoLimit ) this.Close();
			// Whole minutes rounded down: after the first tick (3600-1)/60 shows 59, and during
			// the last minute it shows 0.
			int remleft = (demoLimit - demoTicks) / 60;
			demoLabel.Text = "EVALUATION VERSION - Software will close in " + remleft + " minutes";
		}

		private void OpenLicensing(string url)
		{
			// Mono 6.6 and later throw for a URL given to Process.Start; xdg-open opens it there.
			try { System.Diagnostics.Process.Start(url); }
			catch( System.ComponentModel.Win32Exception ) { System.Diagnostics.Process.Start("xdg-open", url); }
		}

		private void demoLabel_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// Same licensing page as the Register panel link.
			OpenLicensing("http://www.ixneno.com/upserve/licensing.php");
		}

	}
}

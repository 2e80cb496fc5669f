/*
 * Copies or moves files from a source folder into a destination folder, optionally into nested
 * subfolders named from each file's last-write time formatted with a user pattern. Picking a
 * source folder fills a checked list, optionally including subfolders; drag and drop and
 * command-line arguments append to it, and fileDateTimeArray keeps each listed file's date at the
 * same index as its item. The run button creates each target folder and passes each checked file
 * to the shell's SHFileOperation, then records both folders in five-entry recent lists. Those
 * lists and the options are read from and written to the current user's registry. The preview
 * loads a copy of the selected file made in the Templates folder, and Main deletes those copies at
 * start; the version tab adds or removes a Send To shortcut by running a generated script.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.Diagnostics;

namespace mvFile
{
	public partial class Form1 : System.Windows.Forms.Form
	{
		/// <summary>
		/// Shell operation codes placed in SHFILEOPSTRUCT.wfunc by runButton_Click, chosen by the
		/// copy and move radio buttons.
		/// </summary>
		private const int FO_MOVE = 0x0001;
		private const int FO_COPY = 0x0002;

		private System.Windows.Forms.TabPage tabOriginalPage;
		private System.Windows.Forms.TabPage tabPlacePage;

		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.PictureBox pictureBox2;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.ColumnHeader columnHeaderFile;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.ListView originalFileList;
		private System.Windows.Forms.Button originalButton;
		private System.Windows.Forms.ComboBox folderComboBox;
		private System.Windows.Forms.TreeView folderTreeView;
		private System.Windows.Forms.CheckBox folderCheckBox;
		private System.Windows.Forms.Button copyButton;

		/// <summary>
		/// Mirrors the shell's file-operation structure field by field in order, so it can be
		/// passed by reference to SHFileOperation; the paths travel as pointers to unmanaged ANSI
		/// buffers that runButton_Click allocates and frees.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		public struct SHFILEOPSTRUCT
		{
			public IntPtr hWnd;   //親ウィンドウハンドル
			public int wfunc;     // 行う処理(移動、コピー、削除など)
			public IntPtr pfrom;  // コピー、削除、移動などに関するファイル名。読み取り専用
			public IntPtr pto;    // (移動、コピー、名前の変更など)の行先ファイルの名前
			public int fFlags;    // 操作のフラグ
			[MarshalAs(UnmanagedType.Bool)]
			public bool fAnyOperationsAborted; // 中断された操作があったかどうか?
			public IntPtr hNamemappings;  // 移動操作に関する情報が含まれるハンドル
			public IntPtr lpszProgressTitle; // このプログレスダイアログのキャプション文字列
		}

		/// <summary>
		/// Binds to the ANSI entry point, which matches the Marshal.StringToHGlobalAnsi buffers
		/// that runButton_Click puts in pfrom and pto.
		/// </summary>
		[DllImport("shell32.dll", EntryPoint = "SHFileOperationA", CharSet = CharSet.Ansi)]
		private static extern int SHFileOperation(ref SHFILEOPSTRUCT lpFileOp);
		private System.Windows.Forms.Button runButton;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.ListView copyList;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.ColumnHeader columnHeaderCopyFile;
		private System.Windows.Forms.ColumnHeader columnHeaderCopyFolder;
		private System.Windows.Forms.TabControl tabControl;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.PictureBox selectPicture;
		private System.Windows.Forms.ColumnHeader columnHeaderSize;
		private System.Windows.Forms.ColumnHeader columnHeaderDate;
		private System.Windows.Forms.Label label7;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.RadioButton radioCopy;
		private System.Windows.Forms.RadioButton radioMove;
		/// <summary>
		/// Registry key under HKEY_CURRENT_USER, opened read-only by registryLoad and created or
		/// opened for writing by registrySave.
		/// </summary>
		private string regSubKey = "Software\\Selnonix\\mvFile";
		private System.Windows.Forms.CheckBox previewCheckBox;
		/// <summary>
		/// Runs parallel to originalFileList.Items: entry i is the LastWriteTime of item i.
		/// showFileList and the drag-drop handler grow it by one each time they add an item, and
		/// runButton_Click reads it by item index to name the date folders.
		/// </summary>
		private DateTime[] fileDateTimeArray = new DateTime[0];
		private System.Windows.Forms.TabPage tabVersionPage;
		private System.Windows.Forms.Label ApplicationNameLabel;
		private System.Windows.Forms.Label VersionLabel;
		private System.Windows.Forms.Label CopyrightLabel;
		private System.Windows.Forms.LinkLabel linkLabel1;
		private System.Windows.Forms.PictureBox iconPictureBox;
		private System.Windows.Forms.ComboBox originalComboBox;
		private System.Windows.Forms.ComboBox copyComboBox;
		/// <summary>
		/// Five most recent source folders, newest first, with "" for unused slots; registryLoad
		/// fills it from CopyFrom to CopyFrom5, and rememberPath reorders it after each run.
		/// </summary>
		private string[] originalPath;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.ColumnHeader columnHeaderFolder;
		private System.Windows.Forms.CheckBox subFolderCheckBox;
		private System.Windows.Forms.ContextMenuStrip contextMenuStripListView;
		private System.Windows.Forms.ToolStripMenuItem 全て選択CToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem 全て解除ToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem 拡張子を選択EToolStripMenuItem;
		private System.Windows.Forms.ColumnHeader columnHeaderExtension;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripMenuItem 関連付けされたアプリケーションから開くAToolStripMenuItem;
		private System.Windows.Forms.CheckBox checkBoxSendto;
		/// <summary>
		/// Same layout as originalPath, for destination folders, stored as CopyTo to CopyTo5.
		/// </summary>
		private string[] copyPath;
		/// <summary>
		/// Read from the assembly's title attribute in Form1_Load; used as every message box
		/// caption and as the Send To shortcut's file name.
		/// </summary>
		private string aplTitle;
		/// <summary>
		/// Set only while tabControl_SelectedIndexChanged syncs checkBoxSendto to the shortcut on
		/// disk, so the CheckedChanged handler does not treat that sync as a request to create or
		/// delete the shortcut.
		/// </summary>
		private bool tabChangingFlg;

		public Form1()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
			this.tabControl = new System.Windows.Forms.TabControl();
			this.tabOriginalPage = new System.Windows.Forms.TabPage();
			this.originalComboBox = new System.Windows.Forms.ComboBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.selectPicture = new System.Windows.Forms.PictureBox();
			this.panel2 = new System.Windows.Forms.Panel();
			this.subFolderCheckBox = new System.Windows.Forms.CheckBox();
			this.radioMove = new System.Windows.Forms.RadioButton();
			this.radioCopy = new System.Windows.Forms.RadioButton();
			this.previewCheckBox = new System.Windows.Forms.CheckBox();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.originalFileList = new System.Windows.Forms.ListView();
			this.columnHeaderFile = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderSize = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderDate = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderExtension = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderFolder = new System.Windows.Forms.ColumnHeader();
			this.contextMenuStripListView = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.全て選択CToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.全て解除ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.拡張子を選択EToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.関連付けされたアプリケーションから開くAToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.originalButton = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.tabPlacePage = new System.Windows.Forms.TabPage();
			this.copyComboBox = new System.Windows.Forms.ComboBox();
			this.label6 = new System.Windows.Forms.Label();
			this.copyList = new System.Windows.Forms.ListView();
			this.columnHeaderCopyFile = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderCopyFolder = new System.Windows.Forms.ColumnHeader();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.label7 = new System.Windows.Forms.Label();
			this.folderComboBox = new System.Windows.Forms.ComboBox();
			this.label5 = new System.Windows.Forms.Label();
			this.folderTreeView = new System.Windows.Forms.TreeView();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.folderCheckBox = new System.Windows.Forms.CheckBox();
			this.copyButton = new System.Windows.Forms.Button();
			this.label4 = new System.Windows.Forms.Label();
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			this.tabVersionPage = new System.Windows.Forms.TabPage();
			this.checkBoxSendto = new System.Windows.Forms.CheckBox();
			this.linkLabel1 = new System.Windows.Forms.LinkLabel();
			this.CopyrightLabel = new System.Windows.Forms.Label();
			this.VersionLabel = new System.Windows.Forms.Label();
			this.ApplicationNameLabel = new System.Windows.Forms.Label();
			this.iconPictureBox = new System.Windows.Forms.PictureBox();
			this.runButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.tabControl.SuspendLayout();
			this.tabOriginalPage.SuspendLayout();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.selectPicture)).BeginInit();
			this.panel2.SuspendLayout();
			this.contextMenuStripListView.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.tabPlacePage.SuspendLayout();
			this.groupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
			this.tabVersionPage.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.iconPictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// tabControl
			// 
			this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.tabControl.Controls.Add(this.tabOriginalPage);
			this.tabControl.Controls.Add(this.tabPlacePage);
			this.tabControl.Controls.Add(this.tabVersionPage);
			this.tabControl.Location = new System.Drawing.Point(8, 8);
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedIndex = 0;
			this.tabControl.Size = new System.Drawing.Size(837, 473);
			this.tabControl.TabIndex = 0;
			this.tabControl.SelectedIndexChanged += new System.EventHandler(this.tabControl_SelectedIndexChanged);
			// 
			// tabOriginalPage
			// 
			this.tabOriginalPage.Controls.Add(this.originalComboBox);
			this.tabOriginalPage.Controls.Add(this.panel1);
			this.tabOriginalPage.Controls.Add(this.pictureBox1);
			this.tabOriginalPage.Controls.Add(this.originalButton);
			this.tabOriginalPage.Controls.Add(this.label2);
			this.tabOriginalPage.Location = new System.Drawing.Point(4, 22);
			this.tabOriginalPage.Name = "tabOriginalPage";
			this.tabOriginalPage.Size = new System.Drawing.Size(829, 447);
			this.tabOriginalPage.TabIndex = 0;
			this.tabOriginalPage.Text = "コピー元";
			// 
			// originalComboBox
			// 
			this.originalComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.originalComboBox.Location = new System.Drawing.Point(77, 28);
			this.originalComboBox.Name = "originalComboBox";
			this.originalComboBox.Size = new System.Drawing.Size(708, 20);
			this.originalComboBox.TabIndex = 2;
			this.originalComboBox.TextChanged += new System.EventHandler(this.originalComboBox_TextChanged);
			// 
			// panel1
			// 
			this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.panel1.Controls.Add(this.selectPicture);
			this.panel1.Controls.Add(this.panel2);
			this.panel1.Controls.Add(this.splitter1);
			this.panel1.Controls.Add(this.originalFileList);
			this.panel1.Location = new System.Drawing.Point(8, 55);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(813, 383);
			this.panel1.TabIndex = 0;
			// 
			// selectPicture
			// 
			this.selectPicture.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.selectPicture.Dock = System.Windows.Forms.DockStyle.Fill;
			this.selectPicture.Location = new System.Drawing.Point(471, 108);
			this.selectPicture.Name = "selectPicture";
			this.selectPicture.Size = new System.Drawing.Size(342, 275);
			this.selectPicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.selectPicture.TabIndex = 8;
			this.selectPicture.TabStop = false;
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.subFolderCheckBox);
			this.panel2.Controls.Add(this.radioMove);
			this.panel2.Controls.Add(this.radioCopy);
			this.panel2.Controls.Add(this.previewCheckBox);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel2.Location = new System.Drawing.Point(471, 0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(342, 108);
			this.panel2.TabIndex = 1;
			// 
			// subFolderCheckBox
			// 
			this.subFolderCheckBox.AutoSize = true;
			this.subFolderCheckBox.Location = new System.Drawing.Point(6, 12);
			this.subFolderCheckBox.Name = "subFolderCheckBox";
			this.subFolderCheckBox.Size = new System.Drawing.Size(244, 16);
			this.subFolderCheckBox.TabIndex = 5;
			this.subFolderCheckBox.Text = "サブフォルダのファイルも読み込み対象にする(&S)";
			this.subFolderCheckBox.CheckedChanged += new System.EventHandler(this.subFolderCheckBox_CheckedChanged);
			// 
			// radioMove
			// 
			this.radioMove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.radioMove.Location = new System.Drawing.Point(261, 56);
			this.radioMove.Name = "radioMove";
			this.radioMove.Size = new System.Drawing.Size(56, 16);
			this.radioMove.TabIndex = 8;
			this.radioMove.Text = "移動";
			// 
			// radioCopy
			// 
			this.radioCopy.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.radioCopy.Checked = true;
			this.radioCopy.Location = new System.Drawing.Point(261, 34);
			this.radioCopy.Name = "radioCopy";
			this.radioCopy.Size = new System.Drawing.Size(56, 16);
			this.radioCopy.TabIndex = 7;
			this.radioCopy.TabStop = true;
			this.radioCopy.Text = "コピー";
			// 
			// previewCheckBox
			// 
			this.previewCheckBox.Checked = true;
			this.previewCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.previewCheckBox.Location = new System.Drawing.Point(6, 86);
			this.previewCheckBox.Name = "previewCheckBox";
			this.previewCheckBox.Size = new System.Drawing.Size(120, 16);
			this.previewCheckBox.TabIndex = 6;
			this.previewCheckBox.Text = "プレビュー表示(&P)";
			this.previewCheckBox.CheckedChanged += new System.EventHandler(this.previewCheckBox_CheckedChanged);
			// 
			// splitter1
			// 
			this.splitter1.Location = new System.Drawing.Point(466, 0);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(5, 383);
			this.splitter1.TabIndex = 4;
			this.splitter1.TabStop = false;
			// 
			// originalFileList
			// 
			this.originalFileList.AllowDrop = true;
			this.originalFileList.CheckBoxes = true;
			this.originalFileList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderFile,
            this.columnHeaderSize,
            this.columnHeaderDate,
            this.columnHeaderExtension,
            this.columnHeaderFolder});
			this.originalFileList.ContextMenuStrip = this.contextMenuStripListView;
			this.originalFileList.Dock = System.Windows.Forms.DockStyle.Left;
			this.originalFileList.FullRowSelect = true;
			this.originalFileList.GridLines = true;
			this.originalFileList.HideSelection = false;
			this.originalFileList.Location = new System.Drawing.Point(0, 0);
			this.originalFileList.MultiSelect = false;
			this.originalFileList.Name = "originalFileList";
			this.originalFileList.Size = new System.Drawing.Size(466, 383);
			this.originalFileList.TabIndex = 4;
			this.originalFileList.UseCompatibleStateImageBehavior = false;
			this.originalFileList.View = System.Windows.Forms.View.Details;
			this.originalFileList.Click += new System.EventHandler(this.originalFileList_Click);
			this.originalFileList.DragDrop += new System.Windows.Forms.DragEventHandler(this.originalFileList_DragDrop);
			this.originalFileList.DragEnter += new System.Windows.Forms.DragEventHandler(this.originalFileList_DragEnter);
			this.originalFileList.DoubleClick += new System.EventHandler(this.originalFileList_DoubleClick);
			this.originalFileList.KeyUp += new System.Windows.Forms.KeyEventHandler(this.originalFileList_KeyUp);
			this.originalFileList.MouseUp += new System.Windows.Forms.MouseEventHandler(this.originalFileList_MouseUp);
			// 
			// columnHeaderFile
			// 
			this.columnHeaderFile.Text = "ファイル";
			this.columnHeaderFile.Width = 150;
			// 
			// columnHeaderSize
			// 
			this.columnHeaderSize.Text = "サイズ";
			this.columnHeaderSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeaderSize.Width = 80;
			// 
			// columnHeaderDate
			// 
			this.columnHeaderDate.Text = "更新日時";
			this.columnHeaderDate.Width = 130;
			// 
			// columnHeaderExtension
			// 
			this.columnHeaderExtension.Text = "拡張子";
			// 
			// columnHeaderFolder
			// 
			this.columnHeaderFolder.Text = "フォルダ名";
			this.columnHeaderFolder.Width = 200;
			// 
			// contextMenuStripListView
			// 
			this.contextMenuStripListView.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.全て選択CToolStripMenuItem,
            this.全て解除ToolStripMenuItem,
            this.toolStripSeparator1,
            this.拡張子を選択EToolStripMenuItem,
            this.toolStripSeparator2,
            this.関連付けされたアプリケーションから開くAToolStripMenuItem});
			this.contextMenuStripListView.Name = "contextMenuStripListView";
			this.contextMenuStripListView.Size = new System.Drawing.Size(284, 104);
			// 
			// 全て選択CToolStripMenuItem
			// 
			this.全て選択CToolStripMenuItem.Name = "全て選択CToolStripMenuItem";
			this.全て選択CToolStripMenuItem.Size = new System.Drawing.Size(283, 22);
			this.全て選択CToolStripMenuItem.Text = "全て選択(&C)";
			this.全て選択CToolStripMenuItem.Click += new System.EventHandler(this.全て選択CToolStripMenuItem_Click);
			// 
			// 全て解除ToolStripMenuItem
			// 
			this.全て解除ToolStripMenuItem.Name = "全て解除ToolStripMenuItem";
			this.全て解除ToolStripMenuItem.Size = new System.Drawing.Size(283, 22);
			this.全て解除ToolStripMenuItem.Text = "全て解除(&R)";
			this.全て解除ToolStripMenuItem.Click += new System.EventHandler(this.全て解除ToolStripMenuItem_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(280, 6);
			// 
			// 拡張子を選択EToolStripMenuItem
			// 
			this.拡張子を選択EToolStripMenuItem.Name = "拡張子を選択EToolStripMenuItem";
			this.拡張子を選択EToolStripMenuItem.Size = new System.Drawing.Size(283, 22);
			this.拡張子を選択EToolStripMenuItem.Text = "この拡張子のファイルを選択(&E)";
			this.拡張子を選択EToolStripMenuItem.Click += new System.EventHandler(this.拡張子を選択EToolStripMenuItem_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(280, 6);
			// 
			// 関連付けされたアプリケーションから開くAToolStripMenuItem
			// 
			this.関連付けされたアプリケーションから開くAToolStripMenuItem.Name = "関連付けされたアプリケーションから開くAToolStripMenuItem";
			this.関連付けされたアプリケーションから開くAToolStripMenuItem.Size = new System.Drawing.Size(283, 22);
			this.関連付けされたアプリケーションから開くAToolStripMenuItem.Text = "関連付けされたアプリケーションから開く(&A)...";
			this.関連付けされたアプリケーションから開くAToolStripMenuItem.Click += new System.EventHandler(this.関連付けされたアプリケーションから開くAToolStripMenuItem_Click);
			// 
			// pictureBox1
			// 
			this.pictureBox1.BackColor = System.Drawing.SystemColors.Control;
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(8, 6);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(50, 43);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBox1.TabIndex = 11;
			this.pictureBox1.TabStop = false;
			// 
			// originalButton
			// 
			this.originalButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.originalButton.Image = ((System.Drawing.Image)(resources.GetObject("originalButton.Image")));
			this.originalButton.Location = new System.Drawing.Point(791, 25);
			this.originalButton.Name = "originalButton";
			this.originalButton.Size = new System.Drawing.Size(30, 24);
			this.originalButton.TabIndex = 3;
			this.originalButton.Click += new System.EventHandler(this.originalButton_Click);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(75, 10);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(215, 12);
			this.label2.TabIndex = 1;
			this.label2.Text = "画像ファイルなどが格納されているフォルダ(&F):";
			// 
			// tabPlacePage
			// 
			this.tabPlacePage.Controls.Add(this.copyComboBox);
			this.tabPlacePage.Controls.Add(this.label6);
			this.tabPlacePage.Controls.Add(this.copyList);
			this.tabPlacePage.Controls.Add(this.groupBox2);
			this.tabPlacePage.Controls.Add(this.copyButton);
			this.tabPlacePage.Controls.Add(this.label4);
			this.tabPlacePage.Controls.Add(this.pictureBox2);
			this.tabPlacePage.Location = new System.Drawing.Point(4, 22);
			this.tabPlacePage.Name = "tabPlacePage";
			this.tabPlacePage.Size = new System.Drawing.Size(829, 447);
			this.tabPlacePage.TabIndex = 2;
			this.tabPlacePage.Text = "コピー先";
			// 
			// copyComboBox
			// 
			this.copyComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.copyComboBox.Location = new System.Drawing.Point(79, 25);
			this.copyComboBox.Name = "copyComboBox";
			this.copyComboBox.Size = new System.Drawing.Size(711, 20);
			this.copyComboBox.TabIndex = 2;
			this.copyComboBox.TextChanged += new System.EventHandler(this.copyComboBox_TextChanged);
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(6, 183);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(92, 12);
			this.label6.TabIndex = 9;
			this.label6.Text = "格納先フォルダ(&O)";
			// 
			// copyList
			// 
			this.copyList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.copyList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderCopyFile,
            this.columnHeaderCopyFolder});
			this.copyList.FullRowSelect = true;
			this.copyList.GridLines = true;
			this.copyList.Location = new System.Drawing.Point(8, 207);
			this.copyList.Name = "copyList";
			this.copyList.Size = new System.Drawing.Size(810, 223);
			this.copyList.TabIndex = 10;
			this.copyList.UseCompatibleStateImageBehavior = false;
			this.copyList.View = System.Windows.Forms.View.Details;
			// 
			// columnHeaderCopyFile
			// 
			this.columnHeaderCopyFile.Text = "ファイル";
			this.columnHeaderCopyFile.Width = 170;
			// 
			// columnHeaderCopyFolder
			// 
			this.columnHeaderCopyFolder.Text = "格納フォルダ";
			this.columnHeaderCopyFolder.Width = 550;
			// 
			// groupBox2
			// 
			this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox2.Controls.Add(this.label7);
			this.groupBox2.Controls.Add(this.folderComboBox);
			this.groupBox2.Controls.Add(this.label5);
			this.groupBox2.Controls.Add(this.folderTreeView);
			this.groupBox2.Controls.Add(this.folderCheckBox);
			this.groupBox2.Location = new System.Drawing.Point(8, 51);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(818, 120);
			this.groupBox2.TabIndex = 4;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "振り分け";
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(280, 14);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(41, 12);
			this.label7.TabIndex = 3;
			this.label7.Text = "作成例";
			// 
			// folderComboBox
			// 
			this.folderComboBox.Location = new System.Drawing.Point(56, 80);
			this.folderComboBox.Name = "folderComboBox";
			this.folderComboBox.Size = new System.Drawing.Size(208, 20);
			this.folderComboBox.TabIndex = 7;
			this.folderComboBox.SelectedIndexChanged += new System.EventHandler(this.folderComboBox_SelectedIndexChanged);
			this.folderComboBox.TextChanged += new System.EventHandler(this.folderComboBox_TextChanged);
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(56, 48);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(208, 24);
			this.label5.TabIndex = 6;
			this.label5.Text = "ファイルの保存日時ごとにフォルダを自動的に作成しファイルを格納します。";
			// 
			// folderTreeView
			// 
			this.folderTreeView.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.folderTreeView.ImageIndex = 0;
			this.folderTreeView.ImageList = this.imageList1;
			this.folderTreeView.Location = new System.Drawing.Point(280, 32);
			this.folderTreeView.Name = "folderTreeView";
			this.folderTreeView.SelectedImageIndex = 0;
			this.folderTreeView.Size = new System.Drawing.Size(530, 80);
			this.folderTreeView.TabIndex = 8;
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "");
			this.imageList1.Images.SetKeyName(1, "");
			// 
			// folderCheckBox
			// 
			this.folderCheckBox.Checked = true;
			this.folderCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.folderCheckBox.Location = new System.Drawing.Point(16, 24);
			this.folderCheckBox.Name = "folderCheckBox";
			this.folderCheckBox.Size = new System.Drawing.Size(208, 16);
			this.folderCheckBox.TabIndex = 5;
			this.folderCheckBox.Text = "サブフォルダを作成して振り分ける(&M)";
			this.folderCheckBox.CheckedChanged += new System.EventHandler(this.folderCheckBox_CheckedChanged);
			// 
			// copyButton
			// 
			this.copyButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.copyButton.Image = ((System.Drawing.Image)(resources.GetObject("copyButton.Image")));
			this.copyButton.Location = new System.Drawing.Point(796, 22);
			this.copyButton.Name = "copyButton";
			this.copyButton.Size = new System.Drawing.Size(30, 24);
			this.copyButton.TabIndex = 3;
			this.copyButton.Click += new System.EventHandler(this.copyButton_Click);
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(75, 10);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(188, 12);
			this.label4.TabIndex = 1;
			this.label4.Text = "コピーしたファイルを格納するフォルダ(&F):";
			// 
			// pictureBox2
			// 
			this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
			this.pictureBox2.Location = new System.Drawing.Point(10, 10);
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.Size = new System.Drawing.Size(63, 29);
			this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pictureBox2.TabIndex = 11;
			this.pictureBox2.TabStop = false;
			// 
			// tabVersionPage
			// 
			this.tabVersionPage.Controls.Add(this.checkBoxSendto);
			this.tabVersionPage.Controls.Add(this.linkLabel1);
			this.tabVersionPage.Controls.Add(this.CopyrightLabel);
			this.tabVersionPage.Controls.Add(this.VersionLabel);
			this.tabVersionPage.Controls.Add(this.ApplicationNameLabel);
			this.tabVersionPage.Controls.Add(this.iconPictureBox);
			this.tabVersionPage.Location = new System.Drawing.Point(4, 22);
			this.tabVersionPage.Name = "tabVersionPage";
			this.tabVersionPage.Size = new System.Drawing.Size(829, 447);
			this.tabVersionPage.TabIndex = 3;
			this.tabVersionPage.Text = "バージョン情報";
			// 
			// checkBoxSendto
			// 
			this.checkBoxSendto.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.checkBoxSendto.AutoSize = true;
			this.checkBoxSendto.Location = new System.Drawing.Point(3, 428);
			this.checkBoxSendto.Name = "checkBoxSendto";
			this.checkBoxSendto.Size = new System.Drawing.Size(222, 16);
			this.checkBoxSendto.TabIndex = 5;
			this.checkBoxSendto.Text = "[送る]メニューにショートカットを登録する(&S)";
			this.checkBoxSendto.UseVisualStyleBackColor = true;
			this.checkBoxSendto.CheckedChanged += new System.EventHandler(this.checkBoxSendto_CheckedChanged);
			// 
			// linkLabel1
			// 
			this.linkLabel1.AutoSize = true;
			this.linkLabel1.Location = new System.Drawing.Point(432, 168);
			this.linkLabel1.Name = "linkLabel1";
			this.linkLabel1.Size = new System.Drawing.Size(144, 12);
			this.linkLabel1.TabIndex = 4;
			this.linkLabel1.TabStop = true;
			this.linkLabel1.Text = "http://www.lormeria.example/";
			this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
			// 
			// CopyrightLabel
			// 
			this.CopyrightLabel.AutoSize = true;
			this.CopyrightLabel.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.CopyrightLabel.Location = new System.Drawing.Point(349, 144);
			this.CopyrightLabel.Name = "CopyrightLabel";
			this.CopyrightLabel.Size = new System.Drawing.Size(222, 13);
			this.CopyrightLabel.TabIndex = 3;
			this.CopyrightLabel.Text = "Copyright(C) 2002-2013 by LormeRia";
			// 
			// VersionLabel
			// 
			this.VersionLabel.AutoSize = true;
			this.VersionLabel.Font = new System.Drawing.Font("MS UI Gothic", 15.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.VersionLabel.Location = new System.Drawing.Point(376, 112);
			this.VersionLabel.Name = "VersionLabel";
			this.VersionLabel.Size = new System.Drawing.Size(84, 21);
			this.VersionLabel.TabIndex = 2;
			this.VersionLabel.Text = "Version";
			// 
			// ApplicationNameLabel
			// 
			this.ApplicationNameLabel.AutoSize = true;
			this.ApplicationNameLabel.Font = new System.Drawing.Font("MS UI Gothic", 21.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.ApplicationNameLabel.Location = new System.Drawing.Point(96, 104);
			this.ApplicationNameLabel.Name = "ApplicationNameLabel";
			this.ApplicationNameLabel.Size = new System.Drawing.Size(249, 29);
			this.ApplicationNameLabel.TabIndex = 1;
			this.ApplicationNameLabel.Text = "画像振り分けツール";
			// 
			// iconPictureBox
			// 
			this.iconPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("iconPictureBox.Image")));
			this.iconPictureBox.Location = new System.Drawing.Point(56, 100);
			this.iconPictureBox.Name = "iconPictureBox";
			this.iconPictureBox.Size = new System.Drawing.Size(32, 32);
			this.iconPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.iconPictureBox.TabIndex = 0;
			this.iconPictureBox.TabStop = false;
			// 
			// runButton
			// 
			this.runButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.runButton.Location = new System.Drawing.Point(613, 489);
			this.runButton.Name = "runButton";
			this.runButton.Size = new System.Drawing.Size(112, 24);
			this.runButton.TabIndex = 9;
			this.runButton.Text = "実行(&E)";
			this.runButton.Click += new System.EventHandler(this.runButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cancelButton.Location = new System.Drawing.Point(733, 489);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(112, 24);
			this.cancelButton.TabIndex = 10;
			this.cancelButton.Text = "閉じる(&C)";
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			// 
			// Form1
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(853, 518);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.runButton);
			this.Controls.Add(this.tabControl);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "Form1";
			this.Text = "画像振り分けツール";
			this.Closed += new System.EventHandler(this.Form1_Closed);
			this.Load += new System.EventHandler(this.Form1_Load);
			this.tabControl.ResumeLayout(false);
			this.tabOriginalPage.ResumeLayout(false);
			this.tabOriginalPage.PerformLayout();
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.selectPicture)).EndInit();
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this.contextMenuStripListView.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.tabPlacePage.ResumeLayout(false);
			this.tabPlacePage.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
			this.tabVersionPage.ResumeLayout(false);
			this.tabVersionPage.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.iconPictureBox)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// アプリケーションのメイン エントリ ポイントです。
		/// </summary>
		[STAThread]
		static void Main()
		{
			// [送る]メニューから処理した場合のファイルを削除
			try
			{
				// The *.mf files are the preview copies that viewImage writes to the Templates
				// folder; they are removed here before the form opens, and any failure is ignored
				// so the form still starts.
				DirectoryInfo dir = new System.IO.DirectoryInfo(Environment.GetFolderPath(Environment.SpecialFolder.Templates));
				foreach (FileInfo fl in dir.GetFiles("*.mf"))
				{
					fl.Delete();
				}
			}
			catch
			{
			}

			Application.Run(new Form1());
		}

		private void originalButton_Click(object sender, System.EventArgs e)
		{
			FolderBrowserDialog dlg = new FolderBrowserDialog();
			if (radioCopy.Checked)
			{
				dlg.Description = "コピー元のフォルダを指定してください。";
			}
			else
			{
				dlg.Description = "移動元のフォルダを指定してください。";
			}
			dlg.RootFolder = Environment.SpecialFolder.Desktop;
			// Starts the dialog at the current source text when it names an existing folder,
			// otherwise at My Pictures.
			if (Directory.Exists(originalComboBox.Text))
			{
				dlg.SelectedPath = originalComboBox.Text;
			}
			else
			{
				dlg.SelectedPath = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
			}
			dlg.ShowNewFolderButton = false;

			if (dlg.ShowDialog(this) == DialogResult.OK)
			{
				// Setting Text raises originalComboBox_TextChanged, which reloads the list when
				// the folder exists.
				originalComboBox.Text = dlg.SelectedPath;
			}
		}

		/// <summary>
		/// Lists the files of a folder, or just one file when strPath names a file, in
		/// originalFileList. rootFlg true first clears the list, preview and date array; rootFlg
		/// false appends, skipping any file already listed. With the subfolder box checked it
		/// recurses into each subfolder with rootFlg false. If strPath is neither a folder nor a
		/// file, path stays null, DirectoryInfo throws and the catch leaves the list as it is.
		/// </summary>
		private void showFileList(string strPath, bool rootFlg)
		{
			string path = null;
			string file = null;

			if (Directory.Exists(strPath) == true)
			{
				path = strPath;
			}
			else if (File.Exists(strPath) == true)
			{
				path = Path.GetDirectoryName(strPath);
				file = Path.GetFileName(strPath);
			}

			if (rootFlg == true)
			{
				// Only the top-level call writes the combo box; recursive calls pass false so the
				// box keeps the root folder.
				originalComboBox.Text = path;
			}

			try
			{
				DirectoryInfo dirInfo = new DirectoryInfo(path);

				if (rootFlg == true)
				{
					originalFileList.Items.Clear();
					selectPicture.Image = null;
					this.fileDateTimeArray = new DateTime[0];
				}
				foreach (FileInfo info in dirInfo.GetFiles())
				{
					// When a single file was given, only that name is listed; otherwise every file
					// in the folder is.
					if ((file == null) || (file == info.Name))
					{
						ListViewItem item = new ListViewItem(info.Name);
						long size = info.Length;
						if (size > 0)
						{
							// Rounds up to whole KB. For example, 1500 bytes gives 2 KB and 2048
							// bytes gives 2 KB. An empty file stays 0 KB.
							size = (size + 1023) / 1024;
						}
						item.SubItems.Add(string.Format("{0:N0}", size) + " KB");
						item.SubItems.Add(string.Format("{0:yyyy/MM/dd HH:mm:ss}", info.LastWriteTime));

						// Column order is fixed: 0 name, 1 size, 2 date, 3 extension without its
						// dot, 4 folder. Other methods read the extension and folder by index 3
						// and 4.
						item.SubItems.Add(info.Extension.Replace(".", ""));
						item.SubItems.Add(info.DirectoryName);
						bool bEqual = false;
						// An item counts as already listed when its folder plus separator plus
						// name equals this file's full path, so toggling the subfolder option does
						// not add the same file twice.
						foreach (ListViewItem itemCheck in originalFileList.Items)
						{
							string folderFileName = itemCheck.SubItems[4].Text + Path.DirectorySeparatorChar + itemCheck.SubItems[0].Text;
							if (folderFileName == info.FullName)
							{
								bEqual = true;
							}

						}
						if (bEqual == false)
						{
							// Grows the array by one for each file that is added, so each entry
							// lines up with its item in the list.
							DateTime[] fileDateTimeArraySave = new DateTime[this.fileDateTimeArray.Length];
							Array.Copy(this.fileDateTimeArray, fileDateTimeArraySave, this.fileDateTimeArray.Length);
							this.fileDateTimeArray = new DateTime[this.fileDateTimeArray.Length + 1];
							Array.Copy(fileDateTimeArraySave, this.fileDateTimeArray, fileDateTimeArraySave.Length);
							this.fileDateTimeArray[this.fileDateTimeArray.Length - 1] = info.LastWriteTime;

							originalFileList.Items.Add(item);
						}
					}
				}

				// The subfolder check sits inside the loop, so with the box unchecked the folders
				// are enumerated but none is visited.
				foreach (DirectoryInfo dirs in dirInfo.GetDirectories())
				{
					if (subFolderCheckBox.Checked == true)
					{
						this.showFileList(dirs.FullName, false);
					}
				}

				// Every item is checked again on each call, recursive calls included, so boxes
				// cleared by the user before a reload come back checked.
				for (int i = 0; i < originalFileList.Items.Count; i++)
				{
					originalFileList.Items[i].Checked = true;
				}

				// Selecting the first item gives viewImage a selection to preview after each load.
				if (originalFileList.Items.Count > 0)
				{
					originalFileList.Items[0].Selected = true;
					viewImage();
				}
			}
			catch
			{
				// エラー処理は何もしない
			}
		}

		private void originalFileList_Click(object sender, System.EventArgs e)
		{
			viewImage();
		}

		private void originalFileList_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// The Up and Down arrow keys move the selection, so the preview follows it.
			if ((e.KeyCode == Keys.Up) || (e.KeyCode == Keys.Down))
			{
				viewImage();
			}
		}

		private void previewCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			if (previewCheckBox.Checked == true)
			{
				viewImage();
			}
			else
			{
				selectPicture.Image = null;
			}
		}

		/// <summary>
		/// Shows the selected item in selectPicture when preview is on. The file is copied to the
		/// Templates folder with ".mf" appended to its name, and the image is loaded from that
		/// copy, so the listed file itself is not held open by the Image. With nothing selected,
		/// SelectedItems[0] throws and the outer catch clears the picture.
		/// </summary>
		private void viewImage()
		{
			if (previewCheckBox.Checked == false) return;
			try
			{
				this.Cursor = Cursors.WaitCursor;
				// Rebuilds the full path from the folder column, adding a backslash only when the
				// folder does not already end with one, as a drive root does.
				string copyFrom = originalFileList.SelectedItems[0].SubItems[4].Text;
				if (copyFrom.EndsWith(@"\") == false)
				{
					copyFrom += @"\";
				}
				copyFrom += originalFileList.SelectedItems[0].Text;

				string copyTo = Environment.GetFolderPath(Environment.SpecialFolder.Templates) + Path.DirectorySeparatorChar;
				copyTo = copyTo + originalFileList.SelectedItems[0].Text + ".mf";
				// A copy of that name that is already there, from an earlier preview or from a file
				// with the same name in another subfolder, is overwritten. The image shown is
				// released first, so its copy can be overwritten.
				Image shownImage = selectPicture.Image;
				selectPicture.Image = null;
				if (shownImage != null)
				{
					shownImage.Dispose();
				}
				try
				{
					FileInfo fileInfo = new FileInfo(copyFrom);
					// A failed copy is ignored; FromFile then loads any copy left by an earlier
					// preview or throws, which clears the picture.
					fileInfo.CopyTo(copyTo, true);
				}
				catch
				{
				}
				selectPicture.Image = Image.FromFile(copyTo);
			}
			catch
			{
				selectPicture.Image = null;
			}
			finally
			{
				// The finally restores the cursor on success and on failure alike.
				this.Cursor = Cursors.Default;
			}
		}

		private void copyComboBox_TextChanged(object sender, System.EventArgs e)
		{
			this.refreshTreeView();
		}

		private void copyButton_Click(object sender, System.EventArgs e)
		{
			FolderBrowserDialog dlg = new FolderBrowserDialog();
			if (radioCopy.Checked)
			{
				dlg.Description = "コピー先のフォルダを指定してください。";
			}
			else
			{
				dlg.Description = "移動先のフォルダを指定してください。";
			}
			dlg.RootFolder = Environment.SpecialFolder.Desktop;
			// Starts at the current destination when it exists, otherwise at the desktop folder;
			// unlike the source dialog, a new folder can be made here.
			if (Directory.Exists(copyComboBox.Text))
			{
				dlg.SelectedPath = copyComboBox.Text;
			}
			else
			{
				dlg.SelectedPath = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
			}
			dlg.ShowNewFolderButton = true;

			if (dlg.ShowDialog(this) == DialogResult.OK)
			{
				copyComboBox.Text = dlg.SelectedPath;
			}
		}

		private void folderComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.refreshTreeView();
		}

		private void folderComboBox_TextChanged(object sender, System.EventArgs e)
		{
			this.refreshTreeView();
		}

		/// <summary>
		/// Rebuilds folderTreeView as a preview of the folder chain that runButton_Click will
		/// create: the destination as root, then one nested node per '/'-separated part of the
		/// pattern formatted with the current time. Each node becomes the parent of the next, so
		/// "ex/yyyy/MM" gives three levels under the root: "jpg", the year and the month.
		/// </summary>
		private void refreshTreeView()
		{
			this.folderTreeView.Nodes.Clear();
			TreeNode rootNode;
			if (copyComboBox.Text == "")
			{
				rootNode = this.folderTreeView.Nodes.Add("(コピー先)");
			}
			else
			{
				rootNode = this.folderTreeView.Nodes.Add(copyComboBox.Text);
			}
			rootNode.ImageIndex = 0;
			rootNode.SelectedImageIndex = 1;

			TreeNode node;
			// The pattern is used as a custom DateTime format. In "yyyy年/MM月", "yyyy" and "MM"
			// become digits and "年" and "月" stay literal. Each '/' becomes the culture's date
			// separator, and the Split below relies on that separator being '/'. A pattern that is
			// not a valid format, such as one with a brace, shows the root alone.
			string cs;
			try
			{
				cs = String.Format("{0:" + this.folderComboBox.Text + "}", DateTime.Now);
			}
			catch (FormatException)
			{
				return;
			}

			// "ex" is not a DateTime format specifier, so it survives formatting and stands for
			// the file extension; the preview shows "jpg" in its place, while runButton_Click puts
			// in each file's real extension.
			cs = cs.Replace("ex", "jpg");

			foreach (string s in cs.Split('/'))
			{
				node = rootNode.Nodes.Add(s);
				node.ImageIndex = 0;
				node.SelectedImageIndex = 1;
				// Expanding each parent as its child is added leaves the whole chain open.
				rootNode.Expand();
				rootNode = node;
			}
		}

		private void linkLabel1_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			Process.Start(linkLabel1.Text);
		}

		private void Form1_Load(object sender, System.EventArgs e)
		{
			// 表示形式のサンプルを作成
			folderComboBox.Items.Add("yyyy/MM");
			folderComboBox.Items.Add("yyyy/MM/dd");
			folderComboBox.Items.Add("yyyy年");
			folderComboBox.Items.Add("yyyy年/MM月");
			folderComboBox.Items.Add("yyyy年/MM月/dd日");
			folderComboBox.Items.Add("ex/yyyy/MM");
			folderComboBox.Items.Add("ex/yyyy年/MM月");

			// Setting Text raises folderComboBox_TextChanged, which draws the first tree preview.
			folderComboBox.Text = folderComboBox.Items[0].ToString();

			// Both arrays must exist before registryLoad writes into them and before registrySave
			// or rememberPath read them.
			this.originalPath = new string[5] { "", "", "", "", "" };
			this.copyPath = new string[5] { "", "", "", "", "" };
			registryLoad();
			string[] args = Environment.GetCommandLineArgs();
			if (args.Length > 1)
			{
				// Clearing the text raises originalComboBox_TextChanged, and because
				// Directory.Exists returns false for null, this empties the list that registryLoad
				// may have filled, leaving only the arguments.
				originalComboBox.Text = null;
			}
			for (int i = 1; i < args.Length; i++)
			{
				// Each argument is a folder or a single file, appended without clearing, so
				// several passed items all end up in one list.
				this.showFileList(args[i].Trim(), false);
			}

			Assembly executingAssembly = Assembly.GetExecutingAssembly();
			AssemblyTitleAttribute title = Attribute.GetCustomAttribute(executingAssembly, typeof(AssemblyTitleAttribute)) as AssemblyTitleAttribute;
			this.aplTitle = title.Title;


			Version ver = new Version(System.Windows.Forms.Application.ProductVersion);
			// Shows major, minor and build from the product version, leaving out the revision.
			VersionLabel.Text = "Version " + ver.Major + "." + ver.Minor + "." + ver.Build;
		}

		/// <summary>
		/// Builds a copy of targetStr with every oldChar changed to newChar, one character at a
		/// time; an empty targetStr returns null rather than "".
		/// </summary>
		private string ReplaceString(string targetStr, Char oldChar, Char newChar)
		{
			string retValue = null;

			for (int i = 0; i < targetStr.Length; i++)
			{
				if (targetStr[i] == oldChar)
				{
					retValue += newChar.ToString();
				}
				else
				{
					retValue += targetStr[i].ToString();
				}
			}
			return retValue;
		}

		private void runButton_Click(object sender, System.EventArgs e)
		{
			// The destination is required; the source list may be empty, in which case the loop
			// does nothing and only the recent-folder lists are updated.
			if (copyComboBox.Text.Equals("") == true)
			{
				MessageBox.Show("コピー先のフォルダを指定してください。", this.aplTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			copyList.Items.Clear();
			for (int i = 0; i < originalFileList.Items.Count; i++)
			{
				ListViewItem item = originalFileList.Items[i];
				if (item.Checked == false) continue;

				// Source path comes from the folder column (index 4) and the name; index i also
				// selects this file's date in fileDateTimeArray.
				string copyFrom = item.SubItems[4].Text + "\\" + item.Text;
				string copyTo = copyComboBox.Text;
				if (folderCheckBox.Checked == true)
				{
					// The folder that refreshTreeView previews, from this file's date, with "ex"
					// as the file's extension.
					string cs;
					try
					{
						cs = String.Format("{0:" + this.folderComboBox.Text + "}", this.fileDateTimeArray[i]);
					}
					catch (FormatException)
					{
						MessageBox.Show("フォルダの作成形式が正しくありません。", this.aplTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return;
					}
					// Replaces each "ex" in the formatted text with the extension column, so with
					// pattern "ex/yyyy/MM" and a png file, destination D:\Out becomes
					// D:\Out\png\<year>\<month> once '/' is turned into '\'.
					cs = cs.Replace("ex", item.SubItems[3].Text);
					copyTo += "\\" + ReplaceString(cs, '/', '\\');
				}
				// CreateDirectory builds every missing level of the chain and does nothing for
				// levels that already exist.
				Directory.CreateDirectory(copyTo);

				// pFrom and pTo are lists that end with two NULs; StringToHGlobalAnsi adds the second.
				SHFILEOPSTRUCT fileOp = new SHFILEOPSTRUCT();
				// The form's handle makes the shell's progress and confirmation windows belong to
				// this window.
				fileOp.hWnd = this.Handle;
				if (radioCopy.Checked)
				{
					fileOp.wfunc = FO_COPY;
				}
				else
				{
					fileOp.wfunc = FO_MOVE;
				}
				fileOp.pfrom = Marshal.StringToHGlobalAnsi(copyFrom + "\0");
				fileOp.pto = Marshal.StringToHGlobalAnsi(copyTo + "\0");
				SHFileOperation(ref fileOp);
				// Both unmanaged buffers are released right after the call, once per file.
				Marshal.FreeHGlobal(fileOp.pfrom);
				Marshal.FreeHGlobal(fileOp.pto);

				// The destination list records the folder each checked file was sent to.
				ListViewItem copyItem = new ListViewItem(item.Text);
				copyItem.SubItems.Add(copyTo);
				copyList.Items.Add(copyItem);
			}

			// The recent lists are updated only after the loop finishes; an early return on a bad
			// pattern leaves them unchanged.
			rememberPath(this.originalPath, originalComboBox);
			rememberPath(this.copyPath, copyComboBox);
		}

		/// <summary>
		/// Puts the box's folder first in paths, which keeps five at most, newest first, without
		/// repeats or empty ones, and refills the box's drop-down items from them. The box's Text
		/// is left as it is.
		/// </summary>
		private void rememberPath(string[] paths, ComboBox comboBox)
		{
			List<string> list = new List<string>();
			// Example: paths {"A","B","","",""} and box text "B" give list [B, A] after the loop,
			// so paths becomes {"B","A","","",""} and the drop-down shows B then A.
			list.Add(comboBox.Text);
			foreach (string path in paths)
			{
				if (list.Contains(path) == false)
				{
					list.Add(path);
				}
			}
			// Removes the box text when it is empty, along with the "" slots.
			list.RemoveAll(String.IsNullOrEmpty);

			comboBox.Items.Clear();
			for (int i = 0; i < paths.Length; i++)
			{
				paths[i] = "";
				if (i < list.Count)
				{
					paths[i] = list[i];
					comboBox.Items.Add(paths[i]);
				}
			}
		}

		private void cancelButton_Click(object sender, System.EventArgs e)
		{
			// Saves the options and recent folders before exiting; Form1_Closed also saves when
			// the window is closed by other means.
			registrySave();
			Application.Exit();
		}

		private void Form1_Closed(object sender, System.EventArgs e)
		{
			registrySave();
		}

		/// <summary>
		/// Fills the recent-folder arrays and both combo boxes, then the preview, copy/move,
		/// subfolder-making and pattern options. If the key does not exist, rk is null, the first
		/// GetValue throws and the catch leaves every default in place. A later missing value stops
		/// the remaining steps but keeps those already applied.
		/// </summary>
		private void registryLoad()
		{
			RegistryKey rk = Registry.CurrentUser.OpenSubKey(regSubKey);

			try
			{
				this.originalPath[0] = rk.GetValue("CopyFrom", "").ToString();
				if (this.originalPath[0].Equals("") == false)
				{
					originalComboBox.Items.Add(this.originalPath[0]);
					// Only the newest folder becomes the current text, which through the
					// TextChanged handlers loads the file list or redraws the tree.
					originalComboBox.Text = this.originalPath[0];
				}

				this.originalPath[1] = rk.GetValue("CopyFrom2", "").ToString();
				if (this.originalPath[1].Equals("") == false)
				{
					originalComboBox.Items.Add(this.originalPath[1]);
				}

				this.originalPath[2] = rk.GetValue("CopyFrom3", "").ToString();
				if (this.originalPath[2].Equals("") == false)
				{
					originalComboBox.Items.Add(this.originalPath[2]);
				}

				this.originalPath[3] = rk.GetValue("CopyFrom4", "").ToString();
				if (this.originalPath[3].Equals("") == false)
				{
					originalComboBox.Items.Add(this.originalPath[3]);
				}

				this.originalPath[4] = rk.GetValue("CopyFrom5", "").ToString();
				if (this.originalPath[4].Equals("") == false)
				{
					originalComboBox.Items.Add(this.originalPath[4]);
				}

				this.copyPath[0] = rk.GetValue("CopyTo", "").ToString();
				if (this.copyPath[0].Equals("") == false)
				{
					copyComboBox.Items.Add(this.copyPath[0]);
					copyComboBox.Text = this.copyPath[0];
				}

				this.copyPath[1] = rk.GetValue("CopyTo2", "").ToString();
				if (this.copyPath[1].Equals("") == false)
				{
					copyComboBox.Items.Add(this.copyPath[1]);
				}

				this.copyPath[2] = rk.GetValue("CopyTo3", "").ToString();
				if (this.copyPath[2].Equals("") == false)
				{
					copyComboBox.Items.Add(this.copyPath[2]);
				}

				this.copyPath[3] = rk.GetValue("CopyTo4", "").ToString();
				if (this.copyPath[3].Equals("") == false)
				{
					copyComboBox.Items.Add(this.copyPath[3]);
				}

				this.copyPath[4] = rk.GetValue("CopyTo5", "").ToString();
				if (this.copyPath[4].Equals("") == false)
				{
					copyComboBox.Items.Add(this.copyPath[4]);
				}

				// Values are stored as the strings "True" or "False" by registrySave;
				// Convert.ToBoolean parses them, and a missing value gives null, which converts to
				// false.
				this.previewCheckBox.Checked = Convert.ToBoolean(rk.GetValue("Preview"));
				if (Convert.ToBoolean(rk.GetValue("Copy")) == true)
				{
					this.radioCopy.Checked = true;
				}
				else
				{
					this.radioMove.Checked = true;
				}

				folderCheckBox.Checked = Convert.ToBoolean(rk.GetValue("MakeFollder"));
				// A missing pattern value makes ToString throw here, so the catch keeps the
				// default pattern set in Form1_Load.
				string folderType = rk.GetValue("FollderType").ToString();
				bool bEqual = false;
				for (int i = 0; i < folderComboBox.Items.Count; i++)
				{
					if (folderComboBox.Items[i].ToString().Equals(folderType) == true)
					{
						bEqual = true;
						break;
					}
				}
				// A saved pattern that is not among the samples is appended, so it stays
				// selectable in the drop-down.
				if (bEqual == false)
				{
					folderComboBox.Items.Add(rk.GetValue("FollderType").ToString());
				}
				folderComboBox.Text = rk.GetValue("FollderType").ToString();
			}
			catch
			{
				// ﾚｼﾞｽﾄﾘが作成されていない場合？
			}
		}

		private void registrySave()
		{
			try
			{
				// CreateSubKey opens the key, or creates it on first use, for writing.
				RegistryKey rk = Registry.CurrentUser.CreateSubKey(regSubKey);

				rk.SetValue("Preview", this.previewCheckBox.Checked.ToString());
				rk.SetValue("Copy", this.radioCopy.Checked.ToString());
				rk.SetValue("MakeFollder", this.folderCheckBox.Checked.ToString());
				rk.SetValue("FollderType", this.folderComboBox.Text);

				// Empty slots are not written, so the value of that name already in the registry
				// is left as it is.
				if (this.originalPath[0].Equals("") == false)
				{
					rk.SetValue("CopyFrom", this.originalPath[0]);
				}
				if (this.originalPath[1].Equals("") == false)
				{
					rk.SetValue("CopyFrom2", this.originalPath[1]);
				}
				if (this.originalPath[2].Equals("") == false)
				{
					rk.SetValue("CopyFrom3", this.originalPath[2]);
				}
				if (this.originalPath[3].Equals("") == false)
				{
					rk.SetValue("CopyFrom4", this.originalPath[3]);
				}
				if (this.originalPath[4].Equals("") == false)
				{
					rk.SetValue("CopyFrom5", this.originalPath[4]);
				}

				if (this.copyPath[0].Equals("") == false)
				{
					rk.SetValue("CopyTo", this.copyPath[0]);
				}
				if (this.copyPath[1].Equals("") == false)
				{
					rk.SetValue("CopyTo2", this.copyPath[1]);
				}
				if (this.copyPath[2].Equals("") == false)
				{
					rk.SetValue("CopyTo3", this.copyPath[2]);
				}
				if (this.copyPath[3].Equals("") == false)
				{
					rk.SetValue("CopyTo4", this.copyPath[3]);
				}
				if (this.copyPath[4].Equals("") == false)
				{
					rk.SetValue("CopyTo5", this.copyPath[4]);
				}
			}
			catch
			{
				// ﾚｼﾞｽﾄﾘを変更できない環境？
			}
		}

		private void folderCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			// The pattern box and preview tree only affect a run while subfolder-making is on, so
			// they are disabled with it.
			folderComboBox.Enabled = this.folderCheckBox.Checked;
			folderTreeView.Enabled = this.folderCheckBox.Checked;
		}

		private void originalComboBox_TextChanged(object sender, System.EventArgs e)
		{
			// Only an existing folder reloads the list; any other text, including a path being
			// typed, clears the list and the preview.
			if (Directory.Exists(originalComboBox.Text))
			{
				showFileList(originalComboBox.Text, true);
			}
			else
			{
				originalFileList.Items.Clear();
				selectPicture.Image = null;
			}
		}

		private void subFolderCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			// Checking the box appends subfolder files to the current list; unchecking it rebuilds
			// from the top folder alone, which drops them.
			showFileList(originalComboBox.Text, !subFolderCheckBox.Checked);
		}

		private void 全て選択CToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			for (int i = 0; i < originalFileList.Items.Count; i++)
			{
				originalFileList.Items[i].Checked = true;
			}
		}

		private void 全て解除ToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			for (int i = 0; i < originalFileList.Items.Count; i++)
			{
				originalFileList.Items[i].Checked = false;
			}
		}

		private void originalFileList_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right && originalFileList.SelectedItems.Count > 0)
			{
				// Before the menu opens on a right-click, its item is relabelled with the selected
				// file's extension.
				拡張子を選択EToolStripMenuItem.Text = "拡張子\"" + originalFileList.SelectedItems[0].SubItems[3].Text + "\"のファイルを選択";
			}
		}

		private void 拡張子を選択EToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			if (originalFileList.SelectedItems.Count == 0) return;
			for (int i = 0; i < originalFileList.Items.Count; i++)
			{
				// Extensions are compared as exact strings without the dot; matching items are
				// checked and other items keep their state.
				if (originalFileList.Items[i].SubItems[3].Text == originalFileList.SelectedItems[0].SubItems[3].Text)
				{
					originalFileList.Items[i].Checked = true;
				}
			}
		}

		private void 関連付けされたアプリケーションから開くAToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			selectFileOpen();
		}

		private void originalFileList_DoubleClick(object sender, System.EventArgs e)
		{
			selectFileOpen();
		}

		/// <summary>
		/// Opens the selected file with the program the shell associates with its type; a file that
		/// no longer exists is skipped.
		/// </summary>
		private void selectFileOpen()
		{
			if (originalFileList.SelectedItems.Count == 0) return;
			string folderName = originalFileList.SelectedItems[0].SubItems[4].Text;
			string fileName = folderName + "\\" + originalFileList.SelectedItems[0].Text;
			if (File.Exists(fileName))
			{
				this.Cursor = Cursors.WaitCursor;
				Process.Start(fileName);
				this.Cursor = Cursors.Default;
			}
		}

		private void originalFileList_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			// Only file drops are accepted, shown with the copy cursor.
			if (e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				e.Effect = DragDropEffects.Copy;
			}
			else
			{
				e.Effect = DragDropEffects.None;
			}
		}

		private void originalFileList_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			string[] files = (string[])e.Data.GetData(DataFormats.FileDrop, false);

			foreach (string file in files)
			{
				// Folders and missing paths in the drop are skipped; each file is appended
				// checked, with its date added to fileDateTimeArray in step.
				if (File.Exists(file) == false) continue;
				FileInfo info = new FileInfo(file);
				ListViewItem item = new ListViewItem(info.Name);
				long size = info.Length;
				if (size > 0)
				{
					size = (size + 1023) / 1024;
				}
				item.SubItems.Add(string.Format("{0:N0}", size) + " KB");
				item.SubItems.Add(string.Format("{0:yyyy/MM/dd HH:mm:ss}", info.LastWriteTime));

				DateTime[] fileDateTimeArraySave = new DateTime[this.fileDateTimeArray.Length];
				Array.Copy(this.fileDateTimeArray, fileDateTimeArraySave, this.fileDateTimeArray.Length);
				this.fileDateTimeArray = new DateTime[this.fileDateTimeArray.Length + 1];
				Array.Copy(fileDateTimeArraySave, this.fileDateTimeArray, fileDateTimeArraySave.Length);
				this.fileDateTimeArray[this.fileDateTimeArray.Length - 1] = info.LastWriteTime;

				item.SubItems.Add(info.Extension.Replace(".", ""));
				item.SubItems.Add(info.DirectoryName);
				item.Checked = true;
				originalFileList.Items.Add(item);
			}
		}

		/// <summary>
		/// Prepares text for a single-quoted JScript string. Backslashes are doubled before quotes
		/// are escaped, so the backslash added before a quote is not doubled again: a'b\c becomes
		/// a\'b\\c.
		/// </summary>
		private static string escapeScriptText(string value)
		{
			if (value == null) return null;
			return value.Replace("\\", "\\\\").Replace("'", "\\'");
		}

		private void checkBoxSendto_CheckedChanged(object sender, EventArgs e)
		{
			// Ignores changes that tabControl_SelectedIndexChanged makes while matching the box to
			// the shortcut on disk.
			if (this.tabChangingFlg == true)
			{
				return;
			}
			// The script is written to the current directory. Its shortcut target is the exe's
			// full path.
			string scriptFileName = Directory.GetCurrentDirectory() + "\\sendtoAdd.js";
			string exeFileName = Application.ExecutablePath;
			string sendtoFileName = Environment.GetFolderPath(Environment.SpecialFolder.SendTo) + "\\" + aplTitle + ".lnk";

			if (checkBoxSendto.Checked == true)
			{
				// 送るメニューに登録する
				try
				{
					// The script is written with the shift_jis encoding.
					using (StreamWriter script = new StreamWriter(scriptFileName, false, System.Text.Encoding.GetEncoding("shift_jis")))
					{

						script.WriteLine("ws = WScript.CreateObject('WScript.Shell');");
						// In the C# source '\\\\' becomes '\\' in the script, which is one
						// backslash inside the JScript string. escapeScriptText doubles
						// backslashes and escapes quotes so the title and exe path cannot end the
						// single-quoted string.
						script.WriteLine("ln = ws.SpecialFolders('SendTo') + '\\\\' + '" + escapeScriptText(this.aplTitle) + ".lnk';");
						script.WriteLine("sc = ws.CreateShortcut(ln);");
						script.WriteLine("sc.TargetPath = '" + escapeScriptText(exeFileName) + "';");
						script.WriteLine("sc.Save();");
					}

					if (File.Exists(scriptFileName))
					{
						// The .js file is started through its shell association; the wait is
						// capped at ten seconds before the script is deleted.
						Process ps = Process.Start(scriptFileName);
						ps.WaitForExit(10000);
						File.Delete(scriptFileName);
					}

					// Success is judged by whether the shortcut file now exists in the Send To
					// folder, not by the script's exit.
					if (File.Exists(sendtoFileName))
					{
						MessageBox.Show("[送る]メニューに登録しました。", this.aplTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
					else
					{
						MessageBox.Show("[送る]メニューの登録に失敗しました。\n\n" + sendtoFileName, this.aplTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
				}
				catch (Exception ex)
				{
					MessageBox.Show("[送る]メニューの登録に失敗しました。\n\n" + ex.Message, this.aplTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}
			else
			{
				// 送るメニューから削除する
				if (File.Exists(sendtoFileName))
				{
					try
					{
						File.Delete(sendtoFileName);
						MessageBox.Show("[送る]メニューからショートカットを削除しました。", this.aplTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
					catch (IOException ex)
					{
						MessageBox.Show("ショートカットの削除に失敗しました。\n\n" + ex.Message, this.aplTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
				}
			}
		}

		/// <summary>
		/// Each time the version tab is shown, the check box is set from whether the shortcut file
		/// exists, with tabChangingFlg raised around the change so the handler does not act on it.
		/// </summary>
		private void tabControl_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.tabChangingFlg = true;
			if (tabControl.SelectedTab.Text.Equals("バージョン情報"))
			{
				// 送るメニューからショートカットの有無を確認し、checkboxの状態を設定する
				string sendtoFileName = Environment.GetFolderPath(Environment.SpecialFolder.SendTo) + "\\" + aplTitle + ".lnk";

				if (File.Exists(sendtoFileName))
				{
					checkBoxSendto.Checked = true;
				}
				else
				{
					checkBoxSendto.Checked = false;
				}
			}
			this.tabChangingFlg = false;
		}
	}
}

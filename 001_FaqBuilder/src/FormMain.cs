/*
 * Edits a FAQ as a tree and turns it into an HTML page. The TreeView root has no Tag, its children
 * carry Category objects, and their children carry Question objects. Selecting a node copies its
 * fields into the title, answer and code boxes, and the TextChanged handlers write edits back to
 * the Tag and mark projectProperty.Changed. Projects are read through ProjectProperty and
 * DataReader and written through DataWriter and ProjectProperty.Write. Export runs an XSLT over
 * the saved data file and can then open or FTP-upload the result. Most handlers assume a project
 * is loaded and a node is selected.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Diagnostics;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Xsl;
using System.Xml.XPath;
using System.IO;
using System.Net;

using WsLib.Forms;

using FaqBuilder.Data;
using FaqBuilder.Properties;

namespace FaqBuilder
{
    public class FormMain : System.Windows.Forms.Form
    {
		private System.Windows.Forms.OpenFileDialog openProjectDialog;
		private System.Windows.Forms.SaveFileDialog saveProjectDialog;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ContextMenu contextMenuOnTree;
		private System.Windows.Forms.MenuItem menuItemContextAddCategory;
		private System.Windows.Forms.MenuItem menuItemContextAddQuestion;
		private System.Windows.Forms.MenuItem menuItemContextDeleteItem;
		private System.Windows.Forms.SaveFileDialog saveHtmlFileDialog;
		private System.Windows.Forms.Panel panelMain;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.TreeView treeViewMain;
		private System.Windows.Forms.Splitter splitter2;
		private System.Windows.Forms.Panel panelCodeEdit;
		private System.Windows.Forms.TextBox textBoxCode;
		private System.Windows.Forms.Label labelCode;
		private System.Windows.Forms.Panel panelEdit;
		private System.Windows.Forms.ImageList imageListIcon;
		private System.Windows.Forms.Panel panelEditTop;
		private System.Windows.Forms.TextBox textBoxTitle;
		private System.Windows.Forms.Label labelTitle;
		private System.Windows.Forms.Label labelPreCode;
		private System.Windows.Forms.TextBox textBoxAnswer;
		private System.Windows.Forms.SaveFileDialog saveDataFileDialog;
		private System.Windows.Forms.OpenFileDialog openXslFileDialog;
		private System.Windows.Forms.MenuItem menuItem8;
		private System.Windows.Forms.MenuItem menuItemContextMoveUp;
		private System.Windows.Forms.MenuItem menuItemContextMoveDown;
		/// <summary>
		/// Application-wide settings: window geometry, default project folder, start project, and
		/// FTP site and credentials. Read in the constructor and written back on every close that
		/// is not cancelled.
		/// </summary>
		private Property property;
		private System.Windows.Forms.ToolStrip toolStripMain;
		private System.Windows.Forms.ToolStripButton toolStripButtonOpenProject;
		private System.Windows.Forms.ToolStripButton toolStripButtonSaveProject;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripButton toolStripButtonNewFolder;
		private System.Windows.Forms.ToolStripButton toolStripButtonNewItem;
		private System.Windows.Forms.ToolStripButton toolStripButtonDeleteItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripButton toolStripButtonUp;
		private System.Windows.Forms.ToolStripButton toolStripButtonDown;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.Windows.Forms.ToolStripButton toolStripButtonOption;
		private System.Windows.Forms.ToolStripButton toolStripButtonHelp;
		private System.Windows.Forms.ToolStripButton toolStripButtonCompile;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
		private System.Windows.Forms.MenuStrip menuStripMain;
		private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem newProjectToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem loadProjectToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem listProjectsToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
		private System.Windows.Forms.ToolStripMenuItem saveProjectToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem saveProjectAsToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
		private System.Windows.Forms.ToolStripMenuItem exportToHTMLToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem4;
		private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem addCategoryToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem addQuestionToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem5;
		private System.Windows.Forms.ToolStripMenuItem deleteItemToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem6;
		private System.Windows.Forms.ToolStripMenuItem duplicateQuestionToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem7;
		private System.Windows.Forms.ToolStripMenuItem moveUpToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem moveDownToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem8;
		private System.Windows.Forms.ToolStripMenuItem countQuestionsToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem optionToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem options2ToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemCompileAndUploadFtp;
		private System.Windows.Forms.ToolStripButton toolStripButtonCompileAndUpload;
		/// <summary>
		/// The open project, null until LoadProject or NewProject succeeds; its Changed flag is the
		/// dirty marker behind the save prompts.
		/// </summary>
		private ProjectProperty projectProperty;

		#region Construction

		/// <summary>
		/// Settings are read here, before the Load event, so FormMain_Load can apply the stored
		/// geometry and open the start project.
		/// </summary>
		public FormMain()
		{
			InitializeComponent();

			this.property = new Property();
			this.property.Read();
		}

		/// <summary>
		/// Disposes the designer container, which owns the image list; the other controls are
		/// disposed through the form's control tree.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion

        #region Designer generated code
		
		/// <summary>
		/// Besides building the layout, this wires several entry points to one handler: the tree's
		/// context menu, the Edit menu and the toolbar share the add, delete and move handlers, and
		/// the upload button and menu item share toolStripMenuItemCompileAndUploadFtp_Click.
		/// Changing one of these handlers changes every entry point that uses it.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
			this.contextMenuOnTree = new System.Windows.Forms.ContextMenu();
			this.menuItemContextAddCategory = new System.Windows.Forms.MenuItem();
			this.menuItemContextAddQuestion = new System.Windows.Forms.MenuItem();
			this.menuItemContextDeleteItem = new System.Windows.Forms.MenuItem();
			this.menuItem8 = new System.Windows.Forms.MenuItem();
			this.menuItemContextMoveUp = new System.Windows.Forms.MenuItem();
			this.menuItemContextMoveDown = new System.Windows.Forms.MenuItem();
			this.openProjectDialog = new System.Windows.Forms.OpenFileDialog();
			this.saveProjectDialog = new System.Windows.Forms.SaveFileDialog();
			this.saveHtmlFileDialog = new System.Windows.Forms.SaveFileDialog();
			this.imageListIcon = new System.Windows.Forms.ImageList(this.components);
			this.panelMain = new System.Windows.Forms.Panel();
			this.panelEdit = new System.Windows.Forms.Panel();
			this.panelEditTop = new System.Windows.Forms.Panel();
			this.labelPreCode = new System.Windows.Forms.Label();
			this.textBoxAnswer = new System.Windows.Forms.TextBox();
			this.labelTitle = new System.Windows.Forms.Label();
			this.textBoxTitle = new System.Windows.Forms.TextBox();
			this.splitter2 = new System.Windows.Forms.Splitter();
			this.panelCodeEdit = new System.Windows.Forms.Panel();
			this.textBoxCode = new System.Windows.Forms.TextBox();
			this.labelCode = new System.Windows.Forms.Label();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.treeViewMain = new System.Windows.Forms.TreeView();
			this.saveDataFileDialog = new System.Windows.Forms.SaveFileDialog();
			this.openXslFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.toolStripMain = new System.Windows.Forms.ToolStrip();
			this.toolStripButtonOpenProject = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonSaveProject = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripButtonCompile = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonCompileAndUpload = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripButtonNewFolder = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonNewItem = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonDeleteItem = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripButtonUp = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonDown = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripButtonOption = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonHelp = new System.Windows.Forms.ToolStripButton();
			this.menuStripMain = new System.Windows.Forms.MenuStrip();
			this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.newProjectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
			this.loadProjectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.listProjectsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
			this.saveProjectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.saveProjectAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
			this.exportToHTMLToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemCompileAndUploadFtp = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
			this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.addCategoryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.addQuestionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripSeparator();
			this.deleteItemToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripSeparator();
			this.duplicateQuestionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripSeparator();
			this.moveUpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.moveDownToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem8 = new System.Windows.Forms.ToolStripSeparator();
			this.countQuestionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.optionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.options2ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.panelMain.SuspendLayout();
			this.panelEdit.SuspendLayout();
			this.panelEditTop.SuspendLayout();
			this.panelCodeEdit.SuspendLayout();
			this.toolStripMain.SuspendLayout();
			this.menuStripMain.SuspendLayout();
			this.SuspendLayout();
			// 
			// contextMenuOnTree
			// 
			this.contextMenuOnTree.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemContextAddCategory,
            this.menuItemContextAddQuestion,
            this.menuItemContextDeleteItem,
            this.menuItem8,
            this.menuItemContextMoveUp,
            this.menuItemContextMoveDown});
			// 
			// menuItemContextAddCategory
			// 
			resources.ApplyResources(this.menuItemContextAddCategory, "menuItemContextAddCategory");
			this.menuItemContextAddCategory.Index = 0;
			this.menuItemContextAddCategory.Click += new System.EventHandler(this.addCategoryToolStripMenuItem_Click);
			// 
			// menuItemContextAddQuestion
			// 
			resources.ApplyResources(this.menuItemContextAddQuestion, "menuItemContextAddQuestion");
			this.menuItemContextAddQuestion.Index = 1;
			this.menuItemContextAddQuestion.Click += new System.EventHandler(this.addQuestionToolStripMenuItem_Click);
			// 
			// menuItemContextDeleteItem
			// 
			resources.ApplyResources(this.menuItemContextDeleteItem, "menuItemContextDeleteItem");
			this.menuItemContextDeleteItem.Index = 2;
			this.menuItemContextDeleteItem.Click += new System.EventHandler(this.deleteItemToolStripMenuItem_Click);
			// 
			// menuItem8
			// 
			resources.ApplyResources(this.menuItem8, "menuItem8");
			this.menuItem8.Index = 3;
			// 
			// menuItemContextMoveUp
			// 
			resources.ApplyResources(this.menuItemContextMoveUp, "menuItemContextMoveUp");
			this.menuItemContextMoveUp.Index = 4;
			this.menuItemContextMoveUp.Click += new System.EventHandler(this.toolStripButtonUp_Click);
			// 
			// menuItemContextMoveDown
			// 
			resources.ApplyResources(this.menuItemContextMoveDown, "menuItemContextMoveDown");
			this.menuItemContextMoveDown.Index = 5;
			this.menuItemContextMoveDown.Click += new System.EventHandler(this.toolStripButtonDown_Click);
			// 
			// openProjectDialog
			// 
			this.openProjectDialog.DefaultExt = "project.xml";
			resources.ApplyResources(this.openProjectDialog, "openProjectDialog");
			// 
			// saveProjectDialog
			// 
			this.saveProjectDialog.DefaultExt = "project.xml";
			resources.ApplyResources(this.saveProjectDialog, "saveProjectDialog");
			this.saveProjectDialog.RestoreDirectory = true;
			// 
			// saveHtmlFileDialog
			// 
			this.saveHtmlFileDialog.DefaultExt = "htm";
			resources.ApplyResources(this.saveHtmlFileDialog, "saveHtmlFileDialog");
			this.saveHtmlFileDialog.InitialDirectory = "output";
			this.saveHtmlFileDialog.RestoreDirectory = true;
			// 
			// imageListIcon
			// 
			this.imageListIcon.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListIcon.ImageStream")));
			this.imageListIcon.TransparentColor = System.Drawing.Color.Transparent;
			this.imageListIcon.Images.SetKeyName(0, "");
			this.imageListIcon.Images.SetKeyName(1, "");
			this.imageListIcon.Images.SetKeyName(2, "");
			this.imageListIcon.Images.SetKeyName(3, "");
			this.imageListIcon.Images.SetKeyName(4, "Folder_Blue_TC3GB.ico");
			this.imageListIcon.Images.SetKeyName(5, "ColorIcon - 12_45_2.ico");
			this.imageListIcon.Images.SetKeyName(6, "");
			this.imageListIcon.Images.SetKeyName(7, "");
			this.imageListIcon.Images.SetKeyName(8, "");
			this.imageListIcon.Images.SetKeyName(9, "");
			// 
			// panelMain
			// 
			resources.ApplyResources(this.panelMain, "panelMain");
			this.panelMain.Controls.Add(this.panelEdit);
			this.panelMain.Controls.Add(this.splitter1);
			this.panelMain.Controls.Add(this.treeViewMain);
			this.panelMain.Name = "panelMain";
			// 
			// panelEdit
			// 
			this.panelEdit.Controls.Add(this.panelEditTop);
			this.panelEdit.Controls.Add(this.splitter2);
			this.panelEdit.Controls.Add(this.panelCodeEdit);
			resources.ApplyResources(this.panelEdit, "panelEdit");
			this.panelEdit.Name = "panelEdit";
			// 
			// panelEditTop
			// 
			this.panelEditTop.Controls.Add(this.labelPreCode);
			this.panelEditTop.Controls.Add(this.textBoxAnswer);
			this.panelEditTop.Controls.Add(this.labelTitle);
			this.panelEditTop.Controls.Add(this.textBoxTitle);
			resources.ApplyResources(this.panelEditTop, "panelEditTop");
			this.panelEditTop.Name = "panelEditTop";
			// 
			// labelPreCode
			// 
			resources.ApplyResources(this.labelPreCode, "labelPreCode");
			this.labelPreCode.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.labelPreCode.Name = "labelPreCode";
			// 
			// textBoxAnswer
			// 
			this.textBoxAnswer.AcceptsTab = true;
			resources.ApplyResources(this.textBoxAnswer, "textBoxAnswer");
			this.textBoxAnswer.Name = "textBoxAnswer";
			this.textBoxAnswer.TextChanged += new System.EventHandler(this.textBoxAnswer_TextChanged);
			// 
			// labelTitle
			// 
			this.labelTitle.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			resources.ApplyResources(this.labelTitle, "labelTitle");
			this.labelTitle.Name = "labelTitle";
			// 
			// textBoxTitle
			// 
			resources.ApplyResources(this.textBoxTitle, "textBoxTitle");
			this.textBoxTitle.Name = "textBoxTitle";
			this.textBoxTitle.TextChanged += new System.EventHandler(this.textBoxTitle_TextChanged);
			// 
			// splitter2
			// 
			this.splitter2.Cursor = System.Windows.Forms.Cursors.HSplit;
			resources.ApplyResources(this.splitter2, "splitter2");
			this.splitter2.Name = "splitter2";
			this.splitter2.TabStop = false;
			// 
			// panelCodeEdit
			// 
			this.panelCodeEdit.Controls.Add(this.textBoxCode);
			this.panelCodeEdit.Controls.Add(this.labelCode);
			resources.ApplyResources(this.panelCodeEdit, "panelCodeEdit");
			this.panelCodeEdit.Name = "panelCodeEdit";
			// 
			// textBoxCode
			// 
			this.textBoxCode.AcceptsTab = true;
			resources.ApplyResources(this.textBoxCode, "textBoxCode");
			this.textBoxCode.BackColor = System.Drawing.SystemColors.Control;
			this.textBoxCode.Name = "textBoxCode";
			this.textBoxCode.EnabledChanged += new System.EventHandler(this.textBoxCode_EnabledChanged);
			this.textBoxCode.TextChanged += new System.EventHandler(this.textBoxCode_TextChanged);
			// 
			// labelCode
			// 
			resources.ApplyResources(this.labelCode, "labelCode");
			this.labelCode.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.labelCode.Name = "labelCode";
			// 
			// splitter1
			// 
			resources.ApplyResources(this.splitter1, "splitter1");
			this.splitter1.Name = "splitter1";
			this.splitter1.TabStop = false;
			// 
			// treeViewMain
			// 
			this.treeViewMain.AllowDrop = true;
			this.treeViewMain.BackColor = System.Drawing.SystemColors.Window;
			this.treeViewMain.ContextMenu = this.contextMenuOnTree;
			resources.ApplyResources(this.treeViewMain, "treeViewMain");
			this.treeViewMain.HideSelection = false;
			this.treeViewMain.ImageList = this.imageListIcon;
			this.treeViewMain.ItemHeight = 16;
			this.treeViewMain.Name = "treeViewMain";
			this.treeViewMain.DragDrop += new System.Windows.Forms.DragEventHandler(this.treeViewMain_DragDrop);
			this.treeViewMain.EnabledChanged += new System.EventHandler(this.treeViewMain_EnabledChanged);
			this.treeViewMain.DragOver += new System.Windows.Forms.DragEventHandler(this.treeViewMain_DragOver);
			this.treeViewMain.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewMain_AfterSelect);
			this.treeViewMain.DragEnter += new System.Windows.Forms.DragEventHandler(this.treeViewMain_DragEnter);
			this.treeViewMain.KeyDown += new System.Windows.Forms.KeyEventHandler(this.treeViewMain_KeyDown);
			this.treeViewMain.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.treeViewMain_ItemDrag);
			this.treeViewMain.MouseDown += new System.Windows.Forms.MouseEventHandler(this.treeViewMain_MouseDown);
			// 
			// saveDataFileDialog
			// 
			this.saveDataFileDialog.DefaultExt = "data.xml";
			resources.ApplyResources(this.saveDataFileDialog, "saveDataFileDialog");
			this.saveDataFileDialog.RestoreDirectory = true;
			// 
			// openXslFileDialog
			// 
			this.openXslFileDialog.DefaultExt = "xsl";
			resources.ApplyResources(this.openXslFileDialog, "openXslFileDialog");
			this.openXslFileDialog.InitialDirectory = "xsl";
			this.openXslFileDialog.RestoreDirectory = true;
			// 
			// toolStripMain
			// 
			this.toolStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonOpenProject,
            this.toolStripButtonSaveProject,
            this.toolStripSeparator1,
            this.toolStripButtonCompile,
            this.toolStripButtonCompileAndUpload,
            this.toolStripSeparator4,
            this.toolStripButtonNewFolder,
            this.toolStripButtonNewItem,
            this.toolStripButtonDeleteItem,
            this.toolStripSeparator2,
            this.toolStripButtonUp,
            this.toolStripButtonDown,
            this.toolStripSeparator3,
            this.toolStripButtonOption,
            this.toolStripButtonHelp});
			resources.ApplyResources(this.toolStripMain, "toolStripMain");
			this.toolStripMain.Name = "toolStripMain";
			// 
			// toolStripButtonOpenProject
			// 
			this.toolStripButtonOpenProject.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.toolStripButtonOpenProject, "toolStripButtonOpenProject");
			this.toolStripButtonOpenProject.Name = "toolStripButtonOpenProject";
			this.toolStripButtonOpenProject.Click += new System.EventHandler(this.toolStripButtonOpenProject_Click);
			// 
			// toolStripButtonSaveProject
			// 
			this.toolStripButtonSaveProject.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.toolStripButtonSaveProject, "toolStripButtonSaveProject");
			this.toolStripButtonSaveProject.Name = "toolStripButtonSaveProject";
			this.toolStripButtonSaveProject.Click += new System.EventHandler(this.toolStripButtonSaveProject_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
			// 
			// toolStripButtonCompile
			// 
			this.toolStripButtonCompile.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.toolStripButtonCompile, "toolStripButtonCompile");
			this.toolStripButtonCompile.Name = "toolStripButtonCompile";
			this.toolStripButtonCompile.Click += new System.EventHandler(this.toolStripButtonCompile_Click);
			// 
			// toolStripButtonCompileAndUpload
			// 
			this.toolStripButtonCompileAndUpload.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.toolStripButtonCompileAndUpload, "toolStripButtonCompileAndUpload");
			this.toolStripButtonCompileAndUpload.Name = "toolStripButtonCompileAndUpload";
			this.toolStripButtonCompileAndUpload.Click += new System.EventHandler(this.toolStripMenuItemCompileAndUploadFtp_Click);
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
			// 
			// toolStripButtonNewFolder
			// 
			this.toolStripButtonNewFolder.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.toolStripButtonNewFolder, "toolStripButtonNewFolder");
			this.toolStripButtonNewFolder.Name = "toolStripButtonNewFolder";
			this.toolStripButtonNewFolder.Click += new System.EventHandler(this.toolStripButtonNewFolder_Click);
			// 
			// toolStripButtonNewItem
			// 
			this.toolStripButtonNewItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.toolStripButtonNewItem, "toolStripButtonNewItem");
			this.toolStripButtonNewItem.Name = "toolStripButtonNewItem";
			this.toolStripButtonNewItem.Click += new System.EventHandler(this.toolStripButtonNewItem_Click);
			// 
			// toolStripButtonDeleteItem
			// 
			this.toolStripButtonDeleteItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.toolStripButtonDeleteItem, "toolStripButtonDeleteItem");
			this.toolStripButtonDeleteItem.Name = "toolStripButtonDeleteItem";
			this.toolStripButtonDeleteItem.Click += new System.EventHandler(this.toolStripButtonDeleteItem_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
			// 
			// toolStripButtonUp
			// 
			this.toolStripButtonUp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.toolStripButtonUp, "toolStripButtonUp");
			this.toolStripButtonUp.Name = "toolStripButtonUp";
			this.toolStripButtonUp.Click += new System.EventHandler(this.toolStripButtonUp_Click);
			// 
			// toolStripButtonDown
			// 
			this.toolStripButtonDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.toolStripButtonDown, "toolStripButtonDown");
			this.toolStripButtonDown.Name = "toolStripButtonDown";
			this.toolStripButtonDown.Click += new System.EventHandler(this.toolStripButtonDown_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
			// 
			// toolStripButtonOption
			// 
			this.toolStripButtonOption.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.toolStripButtonOption, "toolStripButtonOption");
			this.toolStripButtonOption.Name = "toolStripButtonOption";
			this.toolStripButtonOption.Click += new System.EventHandler(this.toolStripButtonOption_Click);
			// 
			// toolStripButtonHelp
			// 
			this.toolStripButtonHelp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.toolStripButtonHelp, "toolStripButtonHelp");
			this.toolStripButtonHelp.Name = "toolStripButtonHelp";
			this.toolStripButtonHelp.Click += new System.EventHandler(this.toolStripButtonHelp_Click);
			// 
			// menuStripMain
			// 
			this.menuStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.editToolStripMenuItem,
            this.optionToolStripMenuItem,
            this.helpToolStripMenuItem});
			resources.ApplyResources(this.menuStripMain, "menuStripMain");
			this.menuStripMain.Name = "menuStripMain";
			// 
			// fileToolStripMenuItem
			// 
			this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newProjectToolStripMenuItem,
            this.toolStripMenuItem1,
            this.loadProjectToolStripMenuItem,
            this.listProjectsToolStripMenuItem,
            this.toolStripMenuItem2,
            this.saveProjectToolStripMenuItem,
            this.saveProjectAsToolStripMenuItem,
            this.toolStripMenuItem3,
            this.exportToHTMLToolStripMenuItem,
            this.toolStripMenuItemCompileAndUploadFtp,
            this.toolStripMenuItem4,
            this.exitToolStripMenuItem});
			this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
			resources.ApplyResources(this.fileToolStripMenuItem, "fileToolStripMenuItem");
			// 
			// newProjectToolStripMenuItem
			// 
			this.newProjectToolStripMenuItem.Name = "newProjectToolStripMenuItem";
			resources.ApplyResources(this.newProjectToolStripMenuItem, "newProjectToolStripMenuItem");
			this.newProjectToolStripMenuItem.Click += new System.EventHandler(this.newProjectToolStripMenuItem_Click);
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
			// 
			// loadProjectToolStripMenuItem
			// 
			resources.ApplyResources(this.loadProjectToolStripMenuItem, "loadProjectToolStripMenuItem");
			this.loadProjectToolStripMenuItem.Name = "loadProjectToolStripMenuItem";
			this.loadProjectToolStripMenuItem.Click += new System.EventHandler(this.loadProjectToolStripMenuItem_Click);
			// 
			// listProjectsToolStripMenuItem
			// 
			this.listProjectsToolStripMenuItem.Name = "listProjectsToolStripMenuItem";
			resources.ApplyResources(this.listProjectsToolStripMenuItem, "listProjectsToolStripMenuItem");
			this.listProjectsToolStripMenuItem.Click += new System.EventHandler(this.listProjectsToolStripMenuItem_Click);
			// 
			// toolStripMenuItem2
			// 
			this.toolStripMenuItem2.Name = "toolStripMenuItem2";
			resources.ApplyResources(this.toolStripMenuItem2, "toolStripMenuItem2");
			// 
			// saveProjectToolStripMenuItem
			// 
			this.saveProjectToolStripMenuItem.Name = "saveProjectToolStripMenuItem";
			resources.ApplyResources(this.saveProjectToolStripMenuItem, "saveProjectToolStripMenuItem");
			this.saveProjectToolStripMenuItem.Click += new System.EventHandler(this.saveProjectToolStripMenuItem_Click);
			// 
			// saveProjectAsToolStripMenuItem
			// 
			this.saveProjectAsToolStripMenuItem.Name = "saveProjectAsToolStripMenuItem";
			resources.ApplyResources(this.saveProjectAsToolStripMenuItem, "saveProjectAsToolStripMenuItem");
			this.saveProjectAsToolStripMenuItem.Click += new System.EventHandler(this.saveProjectAsToolStripMenuItem_Click);
			// 
			// toolStripMenuItem3
			// 
			this.toolStripMenuItem3.Name = "toolStripMenuItem3";
			resources.ApplyResources(this.toolStripMenuItem3, "toolStripMenuItem3");
			// 
			// exportToHTMLToolStripMenuItem
			// 
			this.exportToHTMLToolStripMenuItem.Name = "exportToHTMLToolStripMenuItem";
			resources.ApplyResources(this.exportToHTMLToolStripMenuItem, "exportToHTMLToolStripMenuItem");
			this.exportToHTMLToolStripMenuItem.Click += new System.EventHandler(this.exportToHTMLToolStripMenuItem_Click);
			// 
			// toolStripMenuItemCompileAndUploadFtp
			// 
			this.toolStripMenuItemCompileAndUploadFtp.Name = "toolStripMenuItemCompileAndUploadFtp";
			resources.ApplyResources(this.toolStripMenuItemCompileAndUploadFtp, "toolStripMenuItemCompileAndUploadFtp");
			this.toolStripMenuItemCompileAndUploadFtp.Click += new System.EventHandler(this.toolStripMenuItemCompileAndUploadFtp_Click);
			// 
			// toolStripMenuItem4
			// 
			this.toolStripMenuItem4.Name = "toolStripMenuItem4";
			resources.ApplyResources(this.toolStripMenuItem4, "toolStripMenuItem4");
			// 
			// exitToolStripMenuItem
			// 
			this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
			resources.ApplyResources(this.exitToolStripMenuItem, "exitToolStripMenuItem");
			this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
			// 
			// editToolStripMenuItem
			// 
			this.editToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addCategoryToolStripMenuItem,
            this.addQuestionToolStripMenuItem,
            this.toolStripMenuItem5,
            this.deleteItemToolStripMenuItem,
            this.toolStripMenuItem6,
            this.duplicateQuestionToolStripMenuItem,
            this.toolStripMenuItem7,
            this.moveUpToolStripMenuItem,
            this.moveDownToolStripMenuItem,
            this.toolStripMenuItem8,
            this.countQuestionsToolStripMenuItem});
			this.editToolStripMenuItem.Name = "editToolStripMenuItem";
			resources.ApplyResources(this.editToolStripMenuItem, "editToolStripMenuItem");
			// 
			// addCategoryToolStripMenuItem
			// 
			this.addCategoryToolStripMenuItem.Name = "addCategoryToolStripMenuItem";
			resources.ApplyResources(this.addCategoryToolStripMenuItem, "addCategoryToolStripMenuItem");
			this.addCategoryToolStripMenuItem.Click += new System.EventHandler(this.addCategoryToolStripMenuItem_Click);
			// 
			// addQuestionToolStripMenuItem
			// 
			this.addQuestionToolStripMenuItem.Name = "addQuestionToolStripMenuItem";
			resources.ApplyResources(this.addQuestionToolStripMenuItem, "addQuestionToolStripMenuItem");
			this.addQuestionToolStripMenuItem.Click += new System.EventHandler(this.addQuestionToolStripMenuItem_Click);
			// 
			// toolStripMenuItem5
			// 
			this.toolStripMenuItem5.Name = "toolStripMenuItem5";
			resources.ApplyResources(this.toolStripMenuItem5, "toolStripMenuItem5");
			// 
			// deleteItemToolStripMenuItem
			// 
			this.deleteItemToolStripMenuItem.Name = "deleteItemToolStripMenuItem";
			resources.ApplyResources(this.deleteItemToolStripMenuItem, "deleteItemToolStripMenuItem");
			this.deleteItemToolStripMenuItem.Click += new System.EventHandler(this.deleteItemToolStripMenuItem_Click);
			// 
			// toolStripMenuItem6
			// 
			this.toolStripMenuItem6.Name = "toolStripMenuItem6";
			resources.ApplyResources(this.toolStripMenuItem6, "toolStripMenuItem6");
			// 
			// duplicateQuestionToolStripMenuItem
			// 
			this.duplicateQuestionToolStripMenuItem.Name = "duplicateQuestionToolStripMenuItem";
			resources.ApplyResources(this.duplicateQuestionToolStripMenuItem, "duplicateQuestionToolStripMenuItem");
			this.duplicateQuestionToolStripMenuItem.Click += new System.EventHandler(this.duplicateQuestionToolStripMenuItem_Click);
			// 
			// toolStripMenuItem7
			// 
			this.toolStripMenuItem7.Name = "toolStripMenuItem7";
			resources.ApplyResources(this.toolStripMenuItem7, "toolStripMenuItem7");
			// 
			// moveUpToolStripMenuItem
			// 
			this.moveUpToolStripMenuItem.Name = "moveUpToolStripMenuItem";
			resources.ApplyResources(this.moveUpToolStripMenuItem, "moveUpToolStripMenuItem");
			this.moveUpToolStripMenuItem.Click += new System.EventHandler(this.moveUpToolStripMenuItem_Click);
			// 
			// moveDownToolStripMenuItem
			// 
			this.moveDownToolStripMenuItem.Name = "moveDownToolStripMenuItem";
			resources.ApplyResources(this.moveDownToolStripMenuItem, "moveDownToolStripMenuItem");
			this.moveDownToolStripMenuItem.Click += new System.EventHandler(this.moveDownToolStripMenuItem_Click);
			// 
			// toolStripMenuItem8
			// 
			this.toolStripMenuItem8.Name = "toolStripMenuItem8";
			resources.ApplyResources(this.toolStripMenuItem8, "toolStripMenuItem8");
			// 
			// countQuestionsToolStripMenuItem
			// 
			this.countQuestionsToolStripMenuItem.Name = "countQuestionsToolStripMenuItem";
			resources.ApplyResources(this.countQuestionsToolStripMenuItem, "countQuestionsToolStripMenuItem");
			this.countQuestionsToolStripMenuItem.Click += new System.EventHandler(this.countQuestionsToolStripMenuItem_Click);
			// 
			// optionToolStripMenuItem
			// 
			this.optionToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.options2ToolStripMenuItem});
			this.optionToolStripMenuItem.Name = "optionToolStripMenuItem";
			resources.ApplyResources(this.optionToolStripMenuItem, "optionToolStripMenuItem");
			// 
			// options2ToolStripMenuItem
			// 
			this.options2ToolStripMenuItem.Name = "options2ToolStripMenuItem";
			resources.ApplyResources(this.options2ToolStripMenuItem, "options2ToolStripMenuItem");
			this.options2ToolStripMenuItem.Click += new System.EventHandler(this.optionsToolStripMenuItem_Click);
			// 
			// helpToolStripMenuItem
			// 
			this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutToolStripMenuItem});
			this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
			resources.ApplyResources(this.helpToolStripMenuItem, "helpToolStripMenuItem");
			// 
			// aboutToolStripMenuItem
			// 
			this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
			resources.ApplyResources(this.aboutToolStripMenuItem, "aboutToolStripMenuItem");
			this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
			// 
			// $this
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.toolStripMain);
			this.Controls.Add(this.menuStripMain);
			this.Controls.Add(this.panelMain);
			this.MainMenuStrip = this.menuStripMain;
			this.Name = "FormMain";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMain_FormClosing);
			this.Load += new System.EventHandler(this.FormMain_Load);
			this.panelMain.ResumeLayout(false);
			this.panelEdit.ResumeLayout(false);
			this.panelEditTop.ResumeLayout(false);
			this.panelEditTop.PerformLayout();
			this.panelCodeEdit.ResumeLayout(false);
			this.panelCodeEdit.PerformLayout();
			this.toolStripMain.ResumeLayout(false);
			this.toolStripMain.PerformLayout();
			this.menuStripMain.ResumeLayout(false);
			this.menuStripMain.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// WinForms needs a single-threaded apartment for drag and drop and the common dialogs used
		/// here.
		/// </summary>
		[STAThread]
		static void Main() 
		{
            try
            {
				// An exception that escapes the message loop ends here and is shown by
				// ExceptionBox, and then Main returns.
				Application.Run(new FormMain());
            }
            catch (Exception e)
            {
                ExceptionBox.Show(e);
            }
		}

		/// <summary>
		/// A close only asks about saving when a project is open and changed. Yes saves and cancels
		/// the close if the save fails, Cancel keeps the form open, and No closes without saving.
		/// </summary>
		void FormMain_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			if ( projectProperty != null ) 
			{
				if ( projectProperty.Changed ) 
				{
					string message;
					message = "Project has been modified.\nDo you want to save it before you quit?";
					MessageBoxButtons buttons = MessageBoxButtons.YesNoCancel;
					DialogResult result = MessageBox.Show(this, message, "Delete", 
						buttons, MessageBoxIcon.Question);

					if (result == DialogResult.Yes)
					{
						if( !this.SaveProject() ) 
						{
							e.Cancel = true;
							return;
						}
					}
					else if ( result == DialogResult.Cancel )
						{
						e.Cancel = true;
						return;
					}
				}
			}
			// Geometry is stored only in the Normal state, so the minimized or maximized bounds
			// never become the next start size.
			if ( this.WindowState == FormWindowState.Normal ) {
				this.property.Top = this.Top;
				this.property.Left = this.Left;
				this.property.Width = this.Width;
				this.property.Height = this.Height;
				this.property.TreeWidth = this.treeViewMain.Width;
				this.property.CodeEditorHeight = this.panelCodeEdit.Height;
			}
			// Settings are written on every close that gets this far, including when no project
			// was ever loaded.
			this.property.Write();
		}
		
		/// <summary>
		/// Returns true when no project is open, when it is unchanged, or when the user answers No.
		/// Returns false on Cancel. On Yes it returns the result of SaveProject, so a failed save
		/// also stops the new or load action that called it.
		/// </summary>
		bool CanProceedCloseProject() 
		{
			// Currently edit project ?
			if ( projectProperty != null ) 
			{
				// Is it Changed ?
				if ( projectProperty.Changed ) 
				{
					// Ask whether Saving or not
					string message;
					message = "Current project has been modified.";
					message += "\nDo you want to save before you load new project?";

					MessageBoxButtons buttons = MessageBoxButtons.YesNoCancel;
					DialogResult result = 
						MessageBox.Show(this, message, "Save Project", 
						buttons, MessageBoxIcon.Question);
					if ( result == DialogResult.Cancel )
						return false;
					if ( result == DialogResult.Yes ) 
					{
						return SaveProject();
					}
				}
			}
			return true;
		}

		void ClearTextBoxes() 
		{
			this.textBoxAnswer.Clear();
			this.textBoxCode.Clear();
		}

		/// <summary>
		/// Only the answer and code boxes are toggled here; the title box stays enabled once
		/// ActivateGui has run, so categories and the root can still be renamed.
		/// </summary>
		public void TextBoxesEnabled(bool enabled) 
		{
			this.textBoxAnswer.Enabled = enabled;
			this.textBoxCode.Enabled = enabled;
		}



		/// <summary>
		/// Renames the selected node and its Category or Question. For the root, whose Tag is null,
		/// only the node text changes. The handler also fires when treeViewMain_AfterSelect sets
		/// the text from code, which is why that method restores the Changed flag afterwards.
		/// </summary>
		private void textBoxTitle_TextChanged(object sender, System.EventArgs e) 
		{
			TreeNode tn = this.treeViewMain.SelectedNode;
			tn.Text = this.textBoxTitle.Text;
			if ( IsCategory(tn) ) 
			{
				((Category)tn.Tag).Title = this.textBoxTitle.Text;
			}
			else if ( IsQuestion(tn) ) 
			{
				((Question)tn.Tag).Title = this.textBoxTitle.Text;
			}
			this.projectProperty.Changed = true;
		}

		/// <summary>
		/// Text is stored only for question nodes, but Changed is set in every case, including the
		/// Clear done by ClearTextBoxes; treeViewMain_AfterSelect undoes that effect.
		/// </summary>
		private void textBoxAnswer_TextChanged(object sender, System.EventArgs e) 
		{
			TreeNode tn = this.treeViewMain.SelectedNode;
			if ( IsQuestion (tn) ) 
			{
				((Question)tn.Tag).Answer = this.textBoxAnswer.Text;
			}
			this.projectProperty.Changed = true;
		}

		/// <summary>
		/// Same pattern as the answer box: the text goes into Question.Code only when a question is
		/// selected.
		/// </summary>
		private void textBoxCode_TextChanged(object sender, System.EventArgs e) 
		{
			TreeNode tn = this.treeViewMain.SelectedNode;
			if ( IsQuestion (tn) ) 
			{
				((Question)tn.Tag).Code = this.textBoxCode.Text;
			}
			this.projectProperty.Changed = true;
		}

		/// <summary>
		/// Opens the chooser in the default project folder; cancelling leaves the current project
		/// untouched.
		/// </summary>
		void LoadProject() 
		{
			this.openProjectDialog.InitialDirectory = this.property.DefaultProjectLocation;
			if ( this.openProjectDialog.ShowDialog() == DialogResult.OK ) 
			{
				LoadProject(this.openProjectDialog.FileName);
			}
		}

		/// <summary>
		/// The file is parsed into a fresh ProjectProperty first, so a read error is shown and the
		/// open project stays as it was.
		/// </summary>
		void LoadProject(string projectFileName) 
		{
			try 
			{
				ProjectProperty projectProperty = new ProjectProperty();
				projectProperty.Read(projectFileName);
				LoadProject(projectProperty);
			} 
			catch (Exception e) 
			{
                ExceptionBox.Show(e);
			}
		}

		/// <summary>
		/// this.projectProperty is swapped before LoadData because LoadData builds its DataReader
		/// from the field. If reading the data fails, the previous project is restored, so the
		/// field and the tree still match.
		/// </summary>
		void LoadProject(ProjectProperty projectProperty)
		{
			ProjectProperty currentProjectProperty = this.projectProperty;
			try
			{
				this.projectProperty = projectProperty;
				LoadData(projectProperty.ProjectDataFilePath);
			} 
			catch (Exception e) 
			{
				this.projectProperty = currentProjectProperty;
                ExceptionBox.Show(e);
				return;
			}
			// These steps run only after a successful load. Changed is cleared last, because
			// selecting the new root during LoadData runs the text handlers.
			this.ActivateGui();
			this.treeViewMain.Enabled = true;
			this.projectProperty.Changed = false;
		}

		/// <summary>
		/// The new tree is built under a detached root and replaces the visible tree only after
		/// reader.Read returns. A failed read therefore leaves the old nodes in place.
		/// </summary>
		void LoadData(string fileName) 
		{
			TreeNode tnTop = new TreeNode("", (int)TreeIcon.folderBlue, (int)TreeIcon.folderBlue);
			DataReader reader = new DataReader(this.projectProperty);
			reader.Read(fileName, tnTop);
			this.treeViewMain.Nodes.Clear();
			this.treeViewMain.Nodes.Add(tnTop);

			// Selecting the root raises treeViewMain_AfterSelect, which loads the root's title
			// into the editor and disables the question-only commands.
			this.treeViewMain.SelectedNode = this.treeViewMain.Nodes[0];
		}

		/// <summary>
		/// Saves to the path already stored in projectProperty, so a project must be open.
		/// </summary>
		bool SaveProject() 
		{
			return this.SaveProject(this.projectProperty.ProjectPropertyFilePath);
		}

		/// <summary>
		/// The order matters. The path is stored first, because ProjectDataFilePath and Write use
		/// it. The default folder is created only when that setting is not blank. The project is
		/// remembered as the start project. The data file is written before the project file, so if
		/// the data write fails, nothing else is written and Changed stays true.
		/// </summary>
		bool SaveProject(string projectFileName) 
		{
			try 
			{
				this.projectProperty.ProjectPropertyFilePath = projectFileName;
				if ( this.property.DefaultProjectLocation.Length > 0 )
					Directory.CreateDirectory(this.property.DefaultProjectLocation);

				this.property.StartProjectFileName = this.projectProperty.ProjectPropertyFilePath;
				// SaveData has already shown its own error, so this only stops the save.
				if ( !this.SaveData(this.projectProperty.ProjectDataFilePath) ) return false;
			
				this.projectProperty.Write(this.projectProperty.ProjectPropertyFilePath);
				this.projectProperty.Changed = false;
			}
			catch (Exception e) 
			{
                ExceptionBox.Show(e);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Serializes the whole tree starting from the root node. Any exception is shown and
		/// reported as false.
		/// </summary>
		bool SaveData(string dataFileName) 
		{
			try 
			{
				DataWriter writer = new DataWriter();
				writer.Write(dataFileName, this.treeViewMain.Nodes[0]);
			} 
			catch (Exception e) 
			{
                ExceptionBox.Show(e);
				return false;
			}
			return true;
		}

		/// <summary>
		/// The data file name is derived from the chosen project file name. For example,
		/// "faq.project.xml" loses ".project.xml" to give "faq", then gains ".data.xml" to give
		/// "faq.data.xml". The return value tells only whether a file was chosen; SaveProject shows
		/// its own errors.
		/// </summary>
		bool SaveProjectAs() 
		{
			if ( this.saveProjectDialog.ShowDialog() == DialogResult.OK ) 
			{
				this.projectProperty.DataFileName = 
					Path.GetFileName(this.saveProjectDialog.FileName).Replace(".project.xml", "") + ".data.xml";
				SaveProject (this.saveProjectDialog.FileName);
				return true;
			}
			return false;
		}

		/// <summary>
		/// The dialog receives the app settings and returns the new ProjectProperty. The form then
		/// creates a single empty root named after the project, selects it, and saves right away so
		/// both project files exist on disk.
		/// </summary>
		void NewProject() 
		{			
			FormNewProject formNewProject = new FormNewProject();
			formNewProject.property = this.property;

			if ( formNewProject.ShowDialog() == DialogResult.OK ) 
			{
				this.projectProperty = formNewProject.projectProperty;
                ActivateGui();

				this.treeViewMain.Nodes.Clear();
				this.treeViewMain.Nodes.Add ( 
					new TreeNode("", (int)TreeIcon.folderBlue, (int)TreeIcon.folderBlue) );
				this.treeViewMain.Nodes[0].Text = this.projectProperty.ProjectName;
				this.treeViewMain.SelectedNode = this.treeViewMain.Nodes[0];

                this.treeViewMain.Enabled = true;
                SaveProject(projectProperty.ProjectPropertyFilePath);
            }
        }
        
		/// <summary>
		/// The project is saved first, so the stylesheet reads the current tree from the data file
		/// on disk. Any failure in that save aborts the export.
		/// </summary>
		bool ExportHTML() 
		{	
			if( !this.SaveProject() ) return false;

			XmlTextWriter htmlWriter = null;
			try 
			{
				XslCompiledTransform transform = new XslCompiledTransform();
				XsltSettings settings = new XsltSettings();
				// Lets the stylesheet contain script blocks; a stylesheet that uses them would not
				// load without this setting.
				settings.EnableScript = true;

				// When the stored stylesheet path does not exist, the user picks one, and the
				// choice is kept in the project. Cancelling aborts the export.
				if ( !File.Exists( projectProperty.XslFileName ) ) 
				{
					if( this.openXslFileDialog.ShowDialog() == DialogResult.OK )
						projectProperty.XslFileName = this.openXslFileDialog.FileName;
					else 
						return false;
				}

				transform.Load(projectProperty.XslFileName, settings, new XmlUrlResolver());

				XPathDocument doc;
				doc = new XPathDocument(projectProperty.ProjectDataFilePath);

				// The output path is asked for only while it is empty; after that, every export
				// overwrites the same file.
				if ( projectProperty.OutputFileName.Length == 0 ) 
				{
					if( this.saveHtmlFileDialog.ShowDialog() != DialogResult.OK ) return false;
					projectProperty.OutputFileName = this.saveHtmlFileDialog.FileName;
				}

				// The output encoding is looked up by the name stored in the project, so an
				// unknown name throws and is reported by the catch below.
				htmlWriter = new XmlTextWriter(projectProperty.OutputFileName, Encoding.GetEncoding(projectProperty.OutputEncoding));
				transform.Transform(doc, htmlWriter);
			}
			catch (Exception e) 
			{
                ExceptionBox.Show(e);
				return false;
			}
			finally 
			{
				// The writer is closed on every path, including the early returns and exceptions,
				// so the output file is not left open.
				if ( htmlWriter != null )
					htmlWriter.Close();
			}
			return true;
		}

		/// <summary>
		/// Applies the stored geometry, then opens the last saved project. File.Exists is false for
		/// a missing or null path, so on a first run no project is opened.
		/// </summary>
		private void FormMain_Load(object sender, System.EventArgs e)
		{
			this.treeViewMain.Width = this.property.TreeWidth;
			this.Top = this.property.Top;
			this.Left = this.property.Left;
			this.Width = this.property.Width;
			this.Height = this.property.Height;
			this.panelCodeEdit.Height = this.property.CodeEditorHeight;

			// Start Project
			if ( File.Exists(this.property.StartProjectFileName) ) 
			{
				this.LoadProject(this.property.StartProjectFileName);
			}
		}

		/// <summary>
		/// The options dialog edits both settings objects in place. The window title is refreshed
		/// afterwards in case the project name changed. This requires an open project, because
		/// ActivateGui is what enables the Options commands.
		/// </summary>
		void Option()
		{
			FormOptions formOptions = new FormOptions();
			formOptions.projectProperty = this.projectProperty;
			formOptions.property = this.property;
			formOptions.ShowDialog();

			// Change Title
			this.SetTitle(projectProperty.ProjectName);
		}

		/// <summary>
		/// Counts the grandchildren of the root, that is, the questions directly under each
		/// category. For example, categories holding 3 and 5 questions give 8.
		/// </summary>
		private void CountQuestions()
		{
			int count = 0;
			foreach (TreeNode tn in this.treeViewMain.Nodes[0].Nodes) 
			{
				count += tn.Nodes.Count;
			}
			// The message language follows the UI culture name: Japanese for "ja-JP", English
			// otherwise.
			if (Thread.CurrentThread.CurrentUICulture.ToString() == "ja-JP")
			{
				MessageBox.Show("現在のQ&Aの数は " + count + " です。");
			}
			else
			{
				MessageBox.Show("Total Questions are " + count + " now.");
			}
		}

		/// <summary>
		/// The code box's background shows whether it is editable, since the enabled state changes
		/// whenever the selection moves between question and non-question nodes.
		/// </summary>
		private void textBoxCode_EnabledChanged(object sender, System.EventArgs e)
		{
			if ( textBoxCode.Enabled ) 
			{
				textBoxCode.BackColor = SystemColors.Info;
			}
			else 
			{
				textBoxCode.BackColor = SystemColors.InactiveCaptionText;
			}
		}

		/// <summary>
		/// Returns selected category, if selected item is a question 
		/// returns its parent.
		/// </summary>
		/// <returns></returns>
		TreeNode GetSelectedCategoryNode() 
		{
			TreeNode tnSelected = this.treeViewMain.SelectedNode;
			// The type must match exactly, so only a Question Tag makes the method step up to the
			// parent category.
			if ( tnSelected.Tag.GetType() == typeof (Question) ) 
			{
				tnSelected = tnSelected.Parent;
			}
			return tnSelected;
		}

		/// <summary>
		/// The new question goes into the selected category or, when a question is selected, into
		/// that question's category. It is given the project's ProjectProperty.
		/// </summary>
		void AddNewQuestion() 
		{
			Question q = new Question(this.projectProperty);
			q.Title = "New Question";

			this.AddQuestion(GetSelectedCategoryNode(), q);
			this.projectProperty.Changed = true;
		}

		/// <summary>
		/// Selecting the new node raises treeViewMain_AfterSelect, which loads the question into
		/// the editor boxes at once.
		/// </summary>
		void AddQuestion(TreeNode parentNode, Question question)
		{
			TreeNode tn = new TreeNode(question.Title, (int)TreeIcon.question, 
				(int)TreeIcon.question);
			tn.Tag = question;
			parentNode.Nodes.Add(tn);
			this.treeViewMain.SelectedNode = tn;
		}

		/// <summary>
		/// Categories are always appended directly under the root, whatever is selected.
		/// </summary>
		void AddCategory()
		{
			Category category = new Category();
			category.Title = "New Category";

			TreeNode tn = new TreeNode(category.Title, (int)TreeIcon.folderBlue, 
				(int)TreeIcon.folderBlue);
			tn.Tag = category;
			this.treeViewMain.Nodes[0].Nodes.Add(tn);
			this.treeViewMain.SelectedNode = tn;

			this.projectProperty.Changed = true;
		}

		/// <summary>
		/// The prompt depends on the Tag type. Removing a category node also removes every question
		/// under it, because questions are its child nodes.
		/// </summary>
		void DeleteItem()
		{
			string message = "";
			if ( this.treeViewMain.SelectedNode.Tag is Question ) 
			{
				message = "Do you want to delete this item?";
			} 
			else if ( this.treeViewMain.SelectedNode.Tag is Category ) 
			{
				message = "All sub items will be deleted, ok?";
			}
			MessageBoxButtons buttons = MessageBoxButtons.YesNo;
			if ( MessageBox.Show(this, message, "Delete", 
				buttons, MessageBoxIcon.Question) == DialogResult.Yes ) 
			{
				this.treeViewMain.SelectedNode.Remove();
				this.projectProperty.Changed = true;
			}
		}

		/// <summary>
		/// The drop effect is recomputed as the pointer moves. Screen coordinates are converted to
		/// tree coordinates, the node under the pointer is found, and Move is allowed only when
		/// isTreeNodeMovable approves that source and target.
		/// </summary>
		void treeViewMain_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
		{
			TreeNode tnTarget = null;
			TreeNode tnSource = null;
			if(e.Data.GetDataPresent(typeof(TreeNode))) 
			{
				Point pt = treeViewMain.PointToClient(new Point(e.X, e.Y));
				//get current node
				tnTarget = this.treeViewMain.GetNodeAt(pt.X, pt.Y);
				tnSource = e.Data.GetData(typeof(TreeNode)) as TreeNode;
			}
			if (tnTarget != null ) 
			{
				if ( this.isTreeNodeMovable(tnSource, tnTarget) ) 
				{
					e.Effect = DragDropEffects.Move;
				} 
				else 
				{
					e.Effect = DragDropEffects.None;
				}
			}
			else 
			{
				e.Effect = DragDropEffects.None;
			}
		}

		/// <summary>
		/// Nothing moves when the node is already first. After the node is removed, its previous
		/// sibling keeps its index, because it came before the node. For example, with the node at
		/// 2 and its previous sibling at 1, removal leaves the sibling at 1, and inserting at 1
		/// puts the node there and the sibling at 2.
		/// </summary>
		void MoveUp() 
		{
			TreeNode tn = this.treeViewMain.SelectedNode;
			TreeNode parent = tn.Parent;
			if ( tn != parent.FirstNode) 
			{
				TreeNode prevTn = tn.PrevNode;
				parent.Nodes.Remove(tn);
				parent.Nodes.Insert(prevTn.Index, tn);
				this.treeViewMain.SelectedNode = tn;
				this.projectProperty.Changed = true;
			}
		}

		/// <summary>
		/// After the node is removed, its next sibling's index drops by one, hence the +1. For
		/// example, with the node at 1 and its next sibling at 2, removal moves the sibling to 1,
		/// and inserting at 2 places the node right after it.
		/// </summary>
		void MoveDown()
		{
			TreeNode tn = this.treeViewMain.SelectedNode;
			TreeNode parent = tn.Parent;
			if ( tn != parent.LastNode ) 
			{
				TreeNode nextTn = tn.NextNode;
				parent.Nodes.Remove(tn);
				parent.Nodes.Insert(nextTn.Index + 1, tn);
				this.treeViewMain.SelectedNode = tn;
				this.projectProperty.Changed = true;
			}
		}

		/// <summary>
		/// Refills the editor for the newly selected node and enables only the commands that apply
		/// to it. The Changed value is saved first, because filling the boxes fires their
		/// TextChanged handlers, which mark the project changed.
		/// </summary>
		private void treeViewMain_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			bool changed = this.projectProperty.Changed;
			if ( e.Node != null ) 
			{
				// Top of folder is selected
				if ( e.Node.Tag == null ) 
				{
					this.textBoxTitle.Text = e.Node.Text;
					this.ClearTextBoxes();
					this.TextBoxesEnabled(false);
					this.addQuestionToolStripMenuItem.Enabled = false;
					this.deleteItemToolStripMenuItem.Enabled = false;
					this.menuItemContextDeleteItem.Enabled = false;
					this.menuItemContextAddQuestion.Enabled = false;
					this.toolStripButtonNewItem.Enabled = false;
					this.toolStripButtonDeleteItem.Enabled = false;
					this.toolStripButtonUp.Enabled = false;
					this.toolStripButtonDown.Enabled = false;
					this.moveUpToolStripMenuItem.Enabled = false;
					this.moveDownToolStripMenuItem.Enabled = false;
					this.menuItemContextMoveUp.Enabled = false;
					this.menuItemContextMoveDown.Enabled = false;
				}
				else if ( IsCategory (e.Node) ) 
				{
					this.textBoxTitle.Text = ((Category)e.Node.Tag).Title;
					this.ClearTextBoxes();
					this.TextBoxesEnabled(false);
					this.addQuestionToolStripMenuItem.Enabled = true;
					this.deleteItemToolStripMenuItem.Enabled = true;
					this.menuItemContextAddQuestion.Enabled = true;
					this.menuItemContextDeleteItem.Enabled = true;
					this.toolStripButtonNewItem.Enabled = true;
					this.toolStripButtonDeleteItem.Enabled = true;
					this.toolStripButtonUp.Enabled = true;
					this.toolStripButtonDown.Enabled = true;
					this.moveUpToolStripMenuItem.Enabled = true;
					this.moveDownToolStripMenuItem.Enabled = true;
					this.menuItemContextMoveUp.Enabled = true;
					this.menuItemContextMoveDown.Enabled = true;
				}
				else if ( IsQuestion(e.Node) ) 
				{
					Question q = (Question)e.Node.Tag;
					this.textBoxTitle.Text = q.Title;
					this.textBoxAnswer.Text = q.Answer;
					this.textBoxCode.Text = q.Code;
					this.TextBoxesEnabled(true);
					this.addQuestionToolStripMenuItem.Enabled = true;
					this.deleteItemToolStripMenuItem.Enabled = true;
					this.menuItemContextAddQuestion.Enabled = true;
					this.menuItemContextDeleteItem.Enabled = true;
					this.toolStripButtonNewItem.Enabled = true;
					this.toolStripButtonDeleteItem.Enabled = true;
					this.toolStripButtonDown.Enabled = true;
					this.toolStripButtonUp.Enabled = true;
					this.moveUpToolStripMenuItem.Enabled = true;
					this.moveDownToolStripMenuItem.Enabled = true;
					this.menuItemContextMoveUp.Enabled = true;
					this.menuItemContextMoveDown.Enabled = true;
				}
			}
			// Restoring the saved flag means that only real edits mark the project as changed, not
			// the selection itself.
			this.projectProperty.Changed = changed;
		}
		/// <summary>
		/// A drag is carried out as clone, insert, then remove the source. A question dropped on
		/// another question goes right after it in that question's category. A question dropped on
		/// a category is appended to it. The insert index is taken from the target before the
		/// source is removed.
		/// </summary>
		private void treeViewMain_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			if(e.Data.GetDataPresent(typeof(TreeNode))) 
			{
				//get data from treeview
				TreeNode source = (TreeNode)e.Data.GetData(typeof(TreeNode));
				//get screen point from (x, y)
				Point pt = new Point(e.X, e.Y);
				//convert to a clientpoint
				pt = this.treeViewMain.PointToClient(pt);
				//get current node
				TreeNode target = this.treeViewMain.GetNodeAt(pt.X, pt.Y);

				if ( this.isTreeNodeMovable(source, target) ) 
				{
					TreeNode tn = (TreeNode)source.Clone();

					if ( this.IsQuestion(target) ) 
					{
						target.Parent.Nodes.Insert(target.Index + 1, tn);
					} 
					else 
					{
						target.Nodes.Add(tn);
					}
					//move the node
					source.Remove();
					this.projectProperty.Changed = true;
				}
			}
		}

		/// <summary>
		/// returns true if target node is not descendant of the source node.
		/// </summary>
		/// <param name="source"></param>
		/// <param name="target"></param>
		/// <returns></returns>
		bool isTreeNodeMovable(TreeNode source, TreeNode target) 
		{
			// The root can never be a drop target, so questions cannot sit directly under it. This
			// check runs first but only compares references, so a null target is safe here.
			if ( target == this.treeViewMain.Nodes[0] ) return false;
			if ( target == null || source == null ) return false;
			if ( target == source ) return false;
			// True when target point is the child node of source node.
			if ( target.Parent == source ) return false;
			// Catches targets deeper than one level below the source; the direct-child case is
			// tested just above.
			if ( isAncestor(target, source) ) return false;
			return true;
		}

		/// <summary>
		/// Is target node in descendants ?
		/// </summary>
		/// <param name="descendant"></param>
		/// <param name="ancestor"></param>
		/// <returns></returns>
		bool isAncestor(TreeNode descendant, TreeNode ancestor) 
		{
			// Walks up from the descendant through Parent links to the root. It returns true when
			// the ancestor is met, including when both arguments are the same node.
			for ( TreeNode tn = descendant; tn != null; tn = tn.Parent ) 
			{
				if ( tn == ancestor ) return true;
			}
			return false;
		}

		/// <summary>
		/// Only question nodes can be dragged, so categories and the root never move by drag and
		/// drop.
		/// </summary>
		private void treeViewMain_ItemDrag(object sender, System.Windows.Forms.ItemDragEventArgs e)
		{
			TreeNode tn = (TreeNode)e.Item;
			if ( this.IsQuestion(tn) )  
			{
				this.treeViewMain.DoDragDrop(tn, DragDropEffects.All);
			}
		}

		/// <summary>
		/// Only TreeNode data dragged from this same tree is accepted; anything else is refused on
		/// entry.
		/// </summary>
		private void treeViewMain_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			if(e.Data.GetDataPresent(typeof(TreeNode)) && sender.Equals(this.treeViewMain)) 
			{
				e.Effect = DragDropEffects.Move;
			} 
			else 
			{
				e.Effect = DragDropEffects.None;
			}
		}

		/// <summary>
		/// An exact type match on a non-null Tag. The root, with a null Tag, is neither a category
		/// nor a question.
		/// </summary>
		bool IsCategory(TreeNode node) 
		{
			if ( node.Tag != null && node.Tag.GetType() == typeof(Category) ) 
			{
				return true;
			}
			return false;
		}

		bool IsQuestion(TreeNode node) 
		{
			if ( node.Tag != null && node.Tag.GetType() == typeof(Question) ) 
			{
				return true;
			}
			return false;
		}

		private void treeViewMain_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Delete is ignored on the root, which has no Tag.
			if ( e.KeyData == Keys.Delete && this.treeViewMain.SelectedNode.Tag != null ) 
			{
				this.DeleteItem();
			}
		}

		private void treeViewMain_EnabledChanged(object sender, System.EventArgs e)
		{
			if (treeViewMain.Enabled) 
			{
				treeViewMain.BackColor = SystemColors.Window;
			}
			else 
			{
				treeViewMain.BackColor = SystemColors.InactiveCaptionText;
			}
		}

		/// <summary>
		/// Enables the commands that need an open project. It is called after every successful load
		/// or new project and never disables anything.
		/// </summary>
		void ActivateGui() 
		{
			this.SetTitle(projectProperty.ProjectName);
			this.textBoxTitle.Enabled = true;
			this.editToolStripMenuItem.Enabled = true;
			this.optionToolStripMenuItem.Enabled = true;
			this.saveProjectToolStripMenuItem.Enabled = true;
			this.saveProjectAsToolStripMenuItem.Enabled = true;
			this.exportToHTMLToolStripMenuItem.Enabled = true;
			this.toolStripButtonCompile.Enabled = true;
			this.toolStripButtonSaveProject.Enabled = true;
			this.toolStripButtonNewFolder.Enabled = true;
			this.toolStripButtonOption.Enabled = true;
		}

		void SetTitle(string title) 
		{
			this.Text = "FAQ Builder - " + title + " -";
		}

		void OpenFileWithBrowser(string fileName) 
		{
			// On Unix the file is opened through xdg-open, with backslashes turned into slashes
			// and the path quoted. Elsewhere Process.Start opens the file with the program
			// registered for its type.
			if ( Environment.OSVersion.Platform == PlatformID.Unix ) 
				Process.Start("xdg-open", "\"" + fileName.Replace('\\', '/') + "\"");
			else
				Process.Start(fileName);
		}

		void DuplicateQuestion() 
		{
			Question question = null;

			// Duplication applies only to a selected question. The clone is appended to the same
			// category and then selected.
			if ( this.treeViewMain.SelectedNode.Tag is Question ) 
			{
				question = ((Question)(this.treeViewMain.SelectedNode.Tag)).Clone();

				AddQuestion(GetSelectedCategoryNode(), question);
				this.projectProperty.Changed = true;
			}
		}


		private void menuItemLoadXmlDataFile_Click(object sender, System.EventArgs e)
		{
			string message = "You will lose current data by loading new data.\nDo you want to proceed ?";
			MessageBoxButtons buttons = MessageBoxButtons.YesNo;
			if ( MessageBox.Show(this, message, "", 
				buttons, MessageBoxIcon.Question) == DialogResult.Yes 
				&& this.saveDataFileDialog.ShowDialog() == DialogResult.OK ) 
			{
				this.LoadData(this.projectProperty.DataFileName);
			}
		}

		private void toolStripButtonOpenProject_Click(object sender, System.EventArgs e)
		{
			this.LoadProject();
		}

		private void toolStripButtonSaveProject_Click(object sender, System.EventArgs e)
		{
			this.SaveProject();
		}

		/// <summary>
		/// The browser is opened only when the export succeeded, so a cancelled or failed export
		/// opens nothing.
		/// </summary>
		private void toolStripButtonCompile_Click(object sender, System.EventArgs e)
		{
			if ( this.ExportHTML() ) 
				this.OpenFileWithBrowser(this.projectProperty.OutputFileName);
		}

		private void toolStripButtonNewFolder_Click(object sender, System.EventArgs e)
		{
			this.AddCategory();
		}

		private void toolStripButtonNewItem_Click(object sender, System.EventArgs e)
		{
			this.AddNewQuestion();
		}

		private void toolStripButtonDeleteItem_Click(object sender, System.EventArgs e)
		{
			this.DeleteItem();
		}

		private void toolStripButtonUp_Click(object sender, System.EventArgs e)
		{
			this.MoveUp();
		}

		private void toolStripButtonDown_Click(object sender, System.EventArgs e)
		{
			this.MoveDown();
		}

		private void toolStripButtonOption_Click(object sender, System.EventArgs e)
		{
			this.Option();
		}

		/// <summary>
		/// The help button shows the same About dialog as the Help menu.
		/// </summary>
		private void toolStripButtonHelp_Click(object sender, System.EventArgs e)
		{
			this.aboutToolStripMenuItem_Click(this, e);
		}

		/// <summary>
		/// A new project is created only after any unsaved changes are saved or discarded.
		/// </summary>
		private void newProjectToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			if ( this.CanProceedCloseProject()) this.NewProject();
		}

		private void loadProjectToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			if ( this.CanProceedCloseProject()) this.LoadProject();
		}

		/// <summary>
		/// Opens the project file picked in the project list dialog; cancelling that dialog changes
		/// nothing.
		/// </summary>
		private void listProjectsToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			FormProjectList form = new FormProjectList(this.property);
			if ( form.ShowDialog() == DialogResult.OK ) 
			{
				this.LoadProject(form.SelectedProjectFileName);
			}
		}

		private void saveProjectToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			this.SaveProject();
		}

		private void saveProjectAsToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			this.SaveProjectAs();
		}

		private void exportToHTMLToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			if ( this.ExportHTML() ) 
				this.OpenFileWithBrowser(this.projectProperty.OutputFileName);
		}

		private void exitToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			// Application.Exit raises FormClosing, so the unsaved-changes prompt still applies.
			Application.Exit();
		}

		private void addCategoryToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			this.AddCategory();
		}

		private void addQuestionToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			this.AddNewQuestion();
		}

		private void deleteItemToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			this.DeleteItem();
		}

		private void duplicateQuestionToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			this.DuplicateQuestion();
		}

		private void moveUpToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			this.MoveUp();
		}

		private void moveDownToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			this.MoveDown();
		}

		private void countQuestionsToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			this.CountQuestions();
		}

		private void optionsToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			this.Option();
		}

		private void aboutToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			FormAbout form = new FormAbout(); 
			form.ShowDialog();
		}

		/// <summary>
		/// Exports first and uploads only if the export succeeded, so the uploaded file matches the
		/// saved project.
		/// </summary>
		private void toolStripMenuItemCompileAndUploadFtp_Click(object sender, System.EventArgs e)
		{
			if ( !this.ExportHTML() ) return;
			var client = new WebClient();
            try
            {
				client.Credentials =
					new NetworkCredential(property.UserID, property.Password);
				client.UploadFile("ftp://" + property.FtpSite + Path.GetFileName(projectProperty.OutputFileName), 
					projectProperty.OutputFileName);
				// The success message appears only after UploadFile returns without throwing.
				MessageBox.Show("Successfully Uploaded.");
            }
            catch (Exception exception)
            {
                ExceptionBox.Show(exception);
            }
		}

		private void treeViewMain_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// A right-click first selects the node under the pointer, so the context menu acts on
			// that node rather than on the previous selection.
			if (e.Button == MouseButtons.Right) 
			{
				this.treeViewMain.SelectedNode = this.treeViewMain.GetNodeAt(e.X, e.Y);
			}
		}
    }
}

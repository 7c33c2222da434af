/*
 * Options dialog that edits two settings objects, which the caller must assign before the form
 * loads: projectProperty for per-project values and property for application-wide ones.
 * FormOptions_Load copies both into the controls. Each control's change handler then writes its
 * value straight back, so edits take effect at once, not only on OK. Only edits to projectProperty
 * set its Changed flag.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using FaqBuilder.Properties;

namespace FaqBuilder
{
	/// <summary>
	/// FormOptions の概要の説明です。
	/// </summary>
	public class FormOptions : System.Windows.Forms.Form
	{
		private OpenFileDialog browseDataFileDialog;

		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components;
		private OpenFileDialog browseOutputFileDialog;
		private OpenFileDialog browseXslFileDialog;
		/// <summary>
		/// Per-project settings; its Changed flag records edits made in this dialog.
		/// </summary>
		internal ProjectProperty projectProperty;
		private System.Windows.Forms.TabPage tabPageProject;
		private System.Windows.Forms.TabPage tabPageHTML;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox comboBoxOutputEncoding;
		private System.Windows.Forms.Button buttonBrowseXslFile;
		private System.Windows.Forms.TextBox textBoxXslFileName;
		private System.Windows.Forms.Label labelXslFileName;
		private System.Windows.Forms.Label labelProjectName;
		private System.Windows.Forms.TextBox textBoxProjectName;
		private System.Windows.Forms.Button buttonOk;
		private System.Windows.Forms.TabControl tabControlOption;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox textBoxDefaultProjectFolder;
		private System.Windows.Forms.Button buttonBrowseProjectFolder;
		private System.Windows.Forms.FolderBrowserDialog projectFolderBrowserDialog;
		private System.Windows.Forms.Button buttonBrowseHtmlFile;
		private System.Windows.Forms.TextBox textBoxOutputFileName;
		private System.Windows.Forms.Label labelOutputFileName;
		private System.Windows.Forms.GroupBox gbFtp;
		private System.Windows.Forms.TextBox textBoxPassword;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox textBoxUserId;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox textBoxFtpSite;
		private System.Windows.Forms.Label label3;
		/// <summary>
		/// Application-wide settings; edits to these set no change flag.
		/// </summary>
		internal Property property;


		public FormOptions()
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
			if (disposing)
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormOptions));
			this.browseDataFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.browseOutputFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.browseXslFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.tabControlOption = new System.Windows.Forms.TabControl();
			this.tabPageProject = new System.Windows.Forms.TabPage();
			this.buttonBrowseProjectFolder = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.textBoxDefaultProjectFolder = new System.Windows.Forms.TextBox();
			this.labelProjectName = new System.Windows.Forms.Label();
			this.textBoxProjectName = new System.Windows.Forms.TextBox();
			this.tabPageHTML = new System.Windows.Forms.TabPage();
			this.gbFtp = new System.Windows.Forms.GroupBox();
			this.textBoxPassword = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.textBoxUserId = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.textBoxFtpSite = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.buttonBrowseHtmlFile = new System.Windows.Forms.Button();
			this.textBoxOutputFileName = new System.Windows.Forms.TextBox();
			this.labelOutputFileName = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.comboBoxOutputEncoding = new System.Windows.Forms.ComboBox();
			this.buttonBrowseXslFile = new System.Windows.Forms.Button();
			this.textBoxXslFileName = new System.Windows.Forms.TextBox();
			this.labelXslFileName = new System.Windows.Forms.Label();
			this.buttonOk = new System.Windows.Forms.Button();
			this.projectFolderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
			this.tabControlOption.SuspendLayout();
			this.tabPageProject.SuspendLayout();
			this.tabPageHTML.SuspendLayout();
			this.gbFtp.SuspendLayout();
			this.SuspendLayout();
			// 
			// browseDataFileDialog
			// 
			this.browseDataFileDialog.CheckFileExists = false;
			this.browseDataFileDialog.DefaultExt = "xml";
			resources.ApplyResources(this.browseDataFileDialog, "browseDataFileDialog");
			this.browseDataFileDialog.InitialDirectory = "data";
			this.browseDataFileDialog.RestoreDirectory = true;
			// 
			// browseOutputFileDialog
			// 
			this.browseOutputFileDialog.CheckFileExists = false;
			this.browseOutputFileDialog.DefaultExt = "htm";
			resources.ApplyResources(this.browseOutputFileDialog, "browseOutputFileDialog");
			this.browseOutputFileDialog.InitialDirectory = "output";
			this.browseOutputFileDialog.RestoreDirectory = true;
			// 
			// browseXslFileDialog
			// 
			this.browseXslFileDialog.DefaultExt = "xsl";
			resources.ApplyResources(this.browseXslFileDialog, "browseXslFileDialog");
			this.browseXslFileDialog.InitialDirectory = "xsl";
			this.browseXslFileDialog.RestoreDirectory = true;
			// 
			// tabControlOption
			// 
			this.tabControlOption.AccessibleDescription = null;
			this.tabControlOption.AccessibleName = null;
			resources.ApplyResources(this.tabControlOption, "tabControlOption");
			this.tabControlOption.BackgroundImage = null;
			this.tabControlOption.Controls.Add(this.tabPageProject);
			this.tabControlOption.Controls.Add(this.tabPageHTML);
			this.tabControlOption.Font = null;
			this.tabControlOption.Name = "tabControlOption";
			this.tabControlOption.SelectedIndex = 0;
			// 
			// tabPageProject
			// 
			this.tabPageProject.AccessibleDescription = null;
			this.tabPageProject.AccessibleName = null;
			resources.ApplyResources(this.tabPageProject, "tabPageProject");
			this.tabPageProject.BackgroundImage = null;
			this.tabPageProject.Controls.Add(this.buttonBrowseProjectFolder);
			this.tabPageProject.Controls.Add(this.label2);
			this.tabPageProject.Controls.Add(this.textBoxDefaultProjectFolder);
			this.tabPageProject.Controls.Add(this.labelProjectName);
			this.tabPageProject.Controls.Add(this.textBoxProjectName);
			this.tabPageProject.Font = null;
			this.tabPageProject.Name = "tabPageProject";
			// 
			// buttonBrowseProjectFolder
			// 
			this.buttonBrowseProjectFolder.AccessibleDescription = null;
			this.buttonBrowseProjectFolder.AccessibleName = null;
			resources.ApplyResources(this.buttonBrowseProjectFolder, "buttonBrowseProjectFolder");
			this.buttonBrowseProjectFolder.BackgroundImage = null;
			this.buttonBrowseProjectFolder.Font = null;
			this.buttonBrowseProjectFolder.Name = "buttonBrowseProjectFolder";
			this.buttonBrowseProjectFolder.Click += new System.EventHandler(this.buttonBrowseProjectFolder_Click);
			// 
			// label2
			// 
			this.label2.AccessibleDescription = null;
			this.label2.AccessibleName = null;
			resources.ApplyResources(this.label2, "label2");
			this.label2.Font = null;
			this.label2.Name = "label2";
			// 
			// textBoxDefaultProjectFolder
			// 
			this.textBoxDefaultProjectFolder.AccessibleDescription = null;
			this.textBoxDefaultProjectFolder.AccessibleName = null;
			resources.ApplyResources(this.textBoxDefaultProjectFolder, "textBoxDefaultProjectFolder");
			this.textBoxDefaultProjectFolder.BackgroundImage = null;
			this.textBoxDefaultProjectFolder.Font = null;
			this.textBoxDefaultProjectFolder.Name = "textBoxDefaultProjectFolder";
			this.textBoxDefaultProjectFolder.TextChanged += new System.EventHandler(this.textBoxDefaultProjectFolder_TextChanged);
			// 
			// labelProjectName
			// 
			this.labelProjectName.AccessibleDescription = null;
			this.labelProjectName.AccessibleName = null;
			resources.ApplyResources(this.labelProjectName, "labelProjectName");
			this.labelProjectName.Font = null;
			this.labelProjectName.Name = "labelProjectName";
			// 
			// textBoxProjectName
			// 
			this.textBoxProjectName.AccessibleDescription = null;
			this.textBoxProjectName.AccessibleName = null;
			resources.ApplyResources(this.textBoxProjectName, "textBoxProjectName");
			this.textBoxProjectName.BackgroundImage = null;
			this.textBoxProjectName.Font = null;
			this.textBoxProjectName.Name = "textBoxProjectName";
			this.textBoxProjectName.TextChanged += new System.EventHandler(this.textBoxProjectName_TextChanged);
			// 
			// tabPageHTML
			// 
			this.tabPageHTML.AccessibleDescription = null;
			this.tabPageHTML.AccessibleName = null;
			resources.ApplyResources(this.tabPageHTML, "tabPageHTML");
			this.tabPageHTML.BackgroundImage = null;
			this.tabPageHTML.Controls.Add(this.gbFtp);
			this.tabPageHTML.Controls.Add(this.buttonBrowseHtmlFile);
			this.tabPageHTML.Controls.Add(this.textBoxOutputFileName);
			this.tabPageHTML.Controls.Add(this.labelOutputFileName);
			this.tabPageHTML.Controls.Add(this.label1);
			this.tabPageHTML.Controls.Add(this.comboBoxOutputEncoding);
			this.tabPageHTML.Controls.Add(this.buttonBrowseXslFile);
			this.tabPageHTML.Controls.Add(this.textBoxXslFileName);
			this.tabPageHTML.Controls.Add(this.labelXslFileName);
			this.tabPageHTML.Font = null;
			this.tabPageHTML.Name = "tabPageHTML";
			// 
			// gbFtp
			// 
			this.gbFtp.AccessibleDescription = null;
			this.gbFtp.AccessibleName = null;
			resources.ApplyResources(this.gbFtp, "gbFtp");
			this.gbFtp.BackgroundImage = null;
			this.gbFtp.Controls.Add(this.textBoxPassword);
			this.gbFtp.Controls.Add(this.label5);
			this.gbFtp.Controls.Add(this.textBoxUserId);
			this.gbFtp.Controls.Add(this.label4);
			this.gbFtp.Controls.Add(this.textBoxFtpSite);
			this.gbFtp.Controls.Add(this.label3);
			this.gbFtp.Font = null;
			this.gbFtp.Name = "gbFtp";
			this.gbFtp.TabStop = false;
			// 
			// textBoxPassword
			// 
			this.textBoxPassword.AccessibleDescription = null;
			this.textBoxPassword.AccessibleName = null;
			resources.ApplyResources(this.textBoxPassword, "textBoxPassword");
			this.textBoxPassword.BackgroundImage = null;
			this.textBoxPassword.Font = null;
			this.textBoxPassword.Name = "textBoxPassword";
			this.textBoxPassword.TextChanged += new System.EventHandler(this.textBoxPassword_TextChanged);
			// 
			// label5
			// 
			this.label5.AccessibleDescription = null;
			this.label5.AccessibleName = null;
			resources.ApplyResources(this.label5, "label5");
			this.label5.Font = null;
			this.label5.Name = "label5";
			// 
			// textBoxUserId
			// 
			this.textBoxUserId.AccessibleDescription = null;
			this.textBoxUserId.AccessibleName = null;
			resources.ApplyResources(this.textBoxUserId, "textBoxUserId");
			this.textBoxUserId.BackgroundImage = null;
			this.textBoxUserId.Font = null;
			this.textBoxUserId.Name = "textBoxUserId";
			this.textBoxUserId.TextChanged += new System.EventHandler(this.textBoxUserId_TextChanged);
			// 
			// label4
			// 
			this.label4.AccessibleDescription = null;
			this.label4.AccessibleName = null;
			resources.ApplyResources(this.label4, "label4");
			this.label4.Font = null;
			this.label4.Name = "label4";
			// 
			// textBoxFtpSite
			// 
			this.textBoxFtpSite.AccessibleDescription = null;
			this.textBoxFtpSite.AccessibleName = null;
			resources.ApplyResources(this.textBoxFtpSite, "textBoxFtpSite");
			this.textBoxFtpSite.BackgroundImage = null;
			this.textBoxFtpSite.Font = null;
			this.textBoxFtpSite.Name = "textBoxFtpSite";
			this.textBoxFtpSite.TextChanged += new System.EventHandler(this.textBoxFtpSite_TextChanged);
			// 
			// label3
			// 
			this.label3.AccessibleDescription = null;
			this.label3.AccessibleName = null;
			resources.ApplyResources(this.label3, "label3");
			this.label3.Font = null;
			this.label3.Name = "label3";
			// 
			// buttonBrowseHtmlFile
			// 
			this.buttonBrowseHtmlFile.AccessibleDescription = null;
			this.buttonBrowseHtmlFile.AccessibleName = null;
			resources.ApplyResources(this.buttonBrowseHtmlFile, "buttonBrowseHtmlFile");
			this.buttonBrowseHtmlFile.BackgroundImage = null;
			this.buttonBrowseHtmlFile.Font = null;
			this.buttonBrowseHtmlFile.Name = "buttonBrowseHtmlFile";
			this.buttonBrowseHtmlFile.Click += new System.EventHandler(this.buttonHtmlFileBrowse_Click);
			// 
			// textBoxOutputFileName
			// 
			this.textBoxOutputFileName.AccessibleDescription = null;
			this.textBoxOutputFileName.AccessibleName = null;
			resources.ApplyResources(this.textBoxOutputFileName, "textBoxOutputFileName");
			this.textBoxOutputFileName.BackgroundImage = null;
			this.textBoxOutputFileName.Font = null;
			this.textBoxOutputFileName.Name = "textBoxOutputFileName";
			this.textBoxOutputFileName.TextChanged += new System.EventHandler(this.textBoxOutputFileName_TextChanged);
			// 
			// labelOutputFileName
			// 
			this.labelOutputFileName.AccessibleDescription = null;
			this.labelOutputFileName.AccessibleName = null;
			resources.ApplyResources(this.labelOutputFileName, "labelOutputFileName");
			this.labelOutputFileName.Font = null;
			this.labelOutputFileName.Name = "labelOutputFileName";
			// 
			// label1
			// 
			this.label1.AccessibleDescription = null;
			this.label1.AccessibleName = null;
			resources.ApplyResources(this.label1, "label1");
			this.label1.Font = null;
			this.label1.Name = "label1";
			// 
			// comboBoxOutputEncoding
			// 
			this.comboBoxOutputEncoding.AccessibleDescription = null;
			this.comboBoxOutputEncoding.AccessibleName = null;
			resources.ApplyResources(this.comboBoxOutputEncoding, "comboBoxOutputEncoding");
			this.comboBoxOutputEncoding.BackgroundImage = null;
			this.comboBoxOutputEncoding.Font = null;
			this.comboBoxOutputEncoding.Items.AddRange(new object[] {
            resources.GetString("comboBoxOutputEncoding.Items"),
            resources.GetString("comboBoxOutputEncoding.Items1"),
            resources.GetString("comboBoxOutputEncoding.Items2")});
			this.comboBoxOutputEncoding.Name = "comboBoxOutputEncoding";
			this.comboBoxOutputEncoding.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.comboBoxOutputEncoding_KeyPress);
			this.comboBoxOutputEncoding.SelectedIndexChanged += new System.EventHandler(this.comboBoxOutputEncoding_SelectedIndexChanged);
			// 
			// buttonBrowseXslFile
			// 
			this.buttonBrowseXslFile.AccessibleDescription = null;
			this.buttonBrowseXslFile.AccessibleName = null;
			resources.ApplyResources(this.buttonBrowseXslFile, "buttonBrowseXslFile");
			this.buttonBrowseXslFile.BackgroundImage = null;
			this.buttonBrowseXslFile.Font = null;
			this.buttonBrowseXslFile.Name = "buttonBrowseXslFile";
			this.buttonBrowseXslFile.Click += new System.EventHandler(this.buttonXslFileBrowse_Click);
			// 
			// textBoxXslFileName
			// 
			this.textBoxXslFileName.AccessibleDescription = null;
			this.textBoxXslFileName.AccessibleName = null;
			resources.ApplyResources(this.textBoxXslFileName, "textBoxXslFileName");
			this.textBoxXslFileName.BackgroundImage = null;
			this.textBoxXslFileName.Font = null;
			this.textBoxXslFileName.Name = "textBoxXslFileName";
			this.textBoxXslFileName.TextChanged += new System.EventHandler(this.textBoxXslFileName_TextChanged);
			// 
			// labelXslFileName
			// 
			this.labelXslFileName.AccessibleDescription = null;
			this.labelXslFileName.AccessibleName = null;
			resources.ApplyResources(this.labelXslFileName, "labelXslFileName");
			this.labelXslFileName.Font = null;
			this.labelXslFileName.Name = "labelXslFileName";
			// 
			// buttonOk
			// 
			this.buttonOk.AccessibleDescription = null;
			this.buttonOk.AccessibleName = null;
			resources.ApplyResources(this.buttonOk, "buttonOk");
			this.buttonOk.BackgroundImage = null;
			this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOk.Font = null;
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
			// 
			// projectFolderBrowserDialog
			// 
			resources.ApplyResources(this.projectFolderBrowserDialog, "projectFolderBrowserDialog");
			// 
			// FormOptions
			// 
			this.AcceptButton = this.buttonOk;
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.BackgroundImage = null;
			this.Controls.Add(this.buttonOk);
			this.Controls.Add(this.tabControlOption);
			this.Font = null;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.Name = "FormOptions";
			this.Load += new System.EventHandler(this.FormOptions_Load);
			this.tabControlOption.ResumeLayout(false);
			this.tabPageProject.ResumeLayout(false);
			this.tabPageProject.PerformLayout();
			this.tabPageHTML.ResumeLayout(false);
			this.tabPageHTML.PerformLayout();
			this.gbFtp.ResumeLayout(false);
			this.gbFtp.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		private void buttonBrowseDataFile_Click(object sender, EventArgs e)
		{
			if (browseDataFileDialog.ShowDialog() == DialogResult.OK)
			{
				projectProperty.DataFileName = browseDataFileDialog.FileName;
			}
		}

		private void textBoxProjectName_TextChanged(object sender, EventArgs e)
		{
			projectProperty.ProjectName = textBoxProjectName.Text;
			// Every text change marks the project as modified, including the fill done during
			// load, which FormOptions_Load undoes.
			projectProperty.Changed = true;
		}

		private void textBoxOutputFileName_TextChanged(object sender, EventArgs e)
		{
			projectProperty.OutputFileName = textBoxOutputFileName.Text;
			projectProperty.Changed = true;
		}

		private void buttonHtmlFileBrowse_Click(object sender, EventArgs e)
		{
			if (browseOutputFileDialog.ShowDialog() == DialogResult.OK)
			{
				// Setting the text fires textBoxOutputFileName_TextChanged, which stores the path
				// and sets Changed.
				textBoxOutputFileName.Text = browseOutputFileDialog.FileName;
			}
		}

		private void textBoxXslFileName_TextChanged(object sender, EventArgs e)
		{
			projectProperty.XslFileName = textBoxXslFileName.Text;
			projectProperty.Changed = true;
		}

		private void buttonXslFileBrowse_Click(object sender, EventArgs e)
		{
			if (browseXslFileDialog.ShowDialog() == DialogResult.OK)
			{
				// The text assignment below stores the same value again through its TextChanged
				// handler.
				projectProperty.XslFileName = browseXslFileDialog.FileName;
				textBoxXslFileName.Text = projectProperty.XslFileName;
			}
		}	
	
		private void comboBoxOutputEncoding_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Marks every key as handled so no text can be typed; the encoding changes only by
			// picking a list item.
			e.Handled = true;
		}

		private void buttonOk_Click(object sender, EventArgs e)
		{
			// Nothing else needs saving here, because the change handlers have already written
			// every value.
			this.Close();
		}

		private void FormOptions_Load(object sender, EventArgs e)
		{
			// Filling the controls below fires their change handlers, which set Changed to true.
			// Saving the flag first and restoring it at the end means that just opening the dialog
			// leaves the project unmodified.
			bool projectChanged = projectProperty.Changed;

			textBoxProjectName.Text = projectProperty.ProjectName;
			textBoxOutputFileName.Text = projectProperty.OutputFileName;
			textBoxXslFileName.Text = projectProperty.XslFileName;
			textBoxDefaultProjectFolder.Text = property.DefaultProjectLocation;
			textBoxFtpSite.Text = property.FtpSite;
			textBoxUserId.Text = property.UserID;
			textBoxPassword.Text = property.Password;

			// The list items come from resources, so an encoding not among them leaves nothing
			// selected and the stored value as it was.
			if (comboBoxOutputEncoding.Items.Contains(projectProperty.OutputEncoding))
			{
				comboBoxOutputEncoding.SelectedIndex = comboBoxOutputEncoding.Items.IndexOf(projectProperty.OutputEncoding);
			}

			projectProperty.Changed = projectChanged;

		}

		private void comboBoxOutputEncoding_SelectedIndexChanged(object sender, EventArgs e)
		{
			projectProperty.OutputEncoding = comboBoxOutputEncoding.SelectedItem.ToString();
			projectProperty.Changed = true;
		}

		private void textBoxDefaultProjectFolder_TextChanged(object sender, EventArgs e)
		{
			// Application-wide values have no change flag, so this edit does not mark the project
			// as modified.
			property.DefaultProjectLocation = textBoxDefaultProjectFolder.Text;
		}


		private void buttonBrowseProjectFolder_Click(object sender, EventArgs e)
		{
			// Opens the browser at the current folder; the chosen path reaches property through
			// the text box's change handler.
			projectFolderBrowserDialog.SelectedPath = property.DefaultProjectLocation;
			if (projectFolderBrowserDialog.ShowDialog() == DialogResult.OK)
			{
				textBoxDefaultProjectFolder.Text = projectFolderBrowserDialog.SelectedPath;
			}
			
		}

		private void textBoxFtpSite_TextChanged(object sender, EventArgs e)
		{
			property.FtpSite = textBoxFtpSite.Text;
		}

		private void textBoxUserId_TextChanged(object sender, EventArgs e)
		{
			property.UserID = textBoxUserId.Text;
		}

		private void textBoxPassword_TextChanged(object sender, EventArgs e)
		{
			property.Password = textBoxPassword.Text;
		}
	}
}

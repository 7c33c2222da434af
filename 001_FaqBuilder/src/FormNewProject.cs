using System;
using System.IO;
using System.Windows.Forms;

using FaqBuilder.Properties;

namespace FaqBuilder
{
	/// <summary>
	/// Asks for the name of a new project; OK makes its ProjectProperty in the default project
	/// folder.
	/// </summary>
	public class FormNewProject : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label labelProjectName;
		private System.Windows.Forms.TextBox textBoxProjectName;
		private System.Windows.Forms.Button buttonOk;
		private System.Windows.Forms.Button buttonCancel;
		/// <summary>
		/// Set by the caller before the dialog is shown.
		/// </summary>
		internal Property property;
		/// <summary>
		/// The new project, made when OK is clicked.
		/// </summary>
		internal ProjectProperty projectProperty;

		public FormNewProject()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.labelProjectName = new System.Windows.Forms.Label();
			this.textBoxProjectName = new System.Windows.Forms.TextBox();
			this.buttonOk = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelProjectName
			// 
			this.labelProjectName.Location = new System.Drawing.Point(12, 15);
			this.labelProjectName.Name = "labelProjectName";
			this.labelProjectName.Size = new System.Drawing.Size(90, 20);
			this.labelProjectName.Text = "Project Name";
			// 
			// textBoxProjectName
			// 
			this.textBoxProjectName.Location = new System.Drawing.Point(108, 12);
			this.textBoxProjectName.Name = "textBoxProjectName";
			this.textBoxProjectName.Size = new System.Drawing.Size(220, 20);
			// 
			// buttonOk
			// 
			this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOk.Location = new System.Drawing.Point(172, 44);
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.Size = new System.Drawing.Size(75, 23);
			this.buttonOk.Text = "OK";
			this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(253, 44);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.Text = "Cancel";
			// 
			// FormNewProject
			// 
			this.AcceptButton = this.buttonOk;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(340, 79);
			this.Controls.Add(this.labelProjectName);
			this.Controls.Add(this.textBoxProjectName);
			this.Controls.Add(this.buttonOk);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormNewProject";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "New Project";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// The project file, its data file and the HTML output go to the default project folder;
		/// the stylesheet that ships beside the program turns the data into HTML.
		/// </summary>
		private void buttonOk_Click(object sender, EventArgs e)
		{
			string name = textBoxProjectName.Text;
			string folder = property.DefaultProjectLocation;

			projectProperty = new ProjectProperty();
			projectProperty.ProjectName = name;
			projectProperty.ProjectPropertyFilePath = Path.Combine(folder, name + ".project.xml");
			projectProperty.DataFileName = name + ".data.xml";
			projectProperty.XslFileName = Path.Combine(Path.GetDirectoryName(GetType().Assembly.Location), "Default.xsl");
			projectProperty.OutputFileName = Path.Combine(folder, name + ".html");
			projectProperty.OutputEncoding = "utf-8";
		}
	}
}

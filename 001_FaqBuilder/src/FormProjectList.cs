/*
 * A modal picker for projects. On load it lists the names of files ending in .project.xml in the
 * default project folder, sorted, with the first one preselected. After OK the caller reads
 * SelectedProjectFileName, which joins that folder to the chosen name.
 */
using System;
using System.IO;
using System.Windows.Forms;

using FaqBuilder.Properties;

namespace FaqBuilder
{
	/// <summary>
	/// Lists the project files in the default project folder; OK hands back the chosen one.
	/// </summary>
	public class FormProjectList : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ListBox listBoxProjects;
		private System.Windows.Forms.Button buttonOk;
		private System.Windows.Forms.Button buttonCancel;
		private Property property;

		public FormProjectList(Property property)
		{
			InitializeComponent();
			this.property = property;
		}

		/// <summary>
		/// The chosen project file's path.
		/// </summary>
		public string SelectedProjectFileName
		{
			// With nothing selected, Convert.ToString gives an empty string, so the result is the
			// folder path itself.
			get { return Path.Combine(property.DefaultProjectLocation, Convert.ToString(listBoxProjects.SelectedItem)); }
		}

		private void InitializeComponent()
		{
			this.listBoxProjects = new System.Windows.Forms.ListBox();
			this.buttonOk = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// listBoxProjects
			// 
			this.listBoxProjects.Location = new System.Drawing.Point(12, 12);
			this.listBoxProjects.Name = "listBoxProjects";
			this.listBoxProjects.Size = new System.Drawing.Size(316, 186);
			this.listBoxProjects.Sorted = true;
			// 
			// buttonOk
			// 
			this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOk.Location = new System.Drawing.Point(172, 208);
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.Size = new System.Drawing.Size(75, 23);
			this.buttonOk.Text = "OK";
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(253, 208);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.Text = "Cancel";
			// 
			// FormProjectList
			// 
			this.AcceptButton = this.buttonOk;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(340, 243);
			this.Controls.Add(this.listBoxProjects);
			this.Controls.Add(this.buttonOk);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormProjectList";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Projects";
			this.Load += new System.EventHandler(this.FormProjectList_Load);
			this.ResumeLayout(false);
		}

		private void FormProjectList_Load(object sender, EventArgs e)
		{
			if (Directory.Exists(property.DefaultProjectLocation))
			{
				foreach (string fileName in Directory.GetFiles(property.DefaultProjectLocation, "*.project.xml"))
				{
					listBoxProjects.Items.Add(Path.GetFileName(fileName));
				}
			}
			if (listBoxProjects.Items.Count > 0)
			{
				listBoxProjects.SelectedIndex = 0;
			}
		}
	}
}

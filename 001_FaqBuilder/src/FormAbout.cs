/*
 * A fixed-size dialog whose label shows the product name and, on a second line, this assembly's
 * version; OK closes it with DialogResult.OK.
 */
using System.Windows.Forms;

namespace FaqBuilder
{
	/// <summary>
	/// Shows the program's name and version.
	/// </summary>
	public class FormAbout : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label labelProduct;
		private System.Windows.Forms.Button buttonOk;

		public FormAbout()
		{
			InitializeComponent();
			labelProduct.Text = Application.ProductName + "\nVersion " + GetType().Assembly.GetName().Version;
		}

		private void InitializeComponent()
		{
			this.labelProduct = new System.Windows.Forms.Label();
			this.buttonOk = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelProduct
			// 
			this.labelProduct.Location = new System.Drawing.Point(12, 12);
			this.labelProduct.Name = "labelProduct";
			this.labelProduct.Size = new System.Drawing.Size(236, 40);
			// 
			// buttonOk
			// 
			this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOk.Location = new System.Drawing.Point(173, 60);
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.Size = new System.Drawing.Size(75, 23);
			this.buttonOk.Text = "OK";
			// 
			// FormAbout
			// 
			this.AcceptButton = this.buttonOk;
			this.ClientSize = new System.Drawing.Size(260, 95);
			this.Controls.Add(this.labelProduct);
			this.Controls.Add(this.buttonOk);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormAbout";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "About FAQ Builder";
			this.ResumeLayout(false);
		}
	}
}

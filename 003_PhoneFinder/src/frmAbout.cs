/*
 * Shows an about screen whose version label is finished at load time from the running assembly's
 * version. A single Done menu item closes it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;

namespace PhoneFinder
{
	/// <summary>
	/// Summary description for frmAbout.
	/// </summary>
	public class frmAbout : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.Label lblName;
		private System.Windows.Forms.Label lblVersion;
		private System.Windows.Forms.Label lblEMail;
		private System.Windows.Forms.TextBox tbDonate;
		private System.Windows.Forms.MenuItem menuItem1;

		public frmAbout()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.lblName = new System.Windows.Forms.Label();
			this.lblVersion = new System.Windows.Forms.Label();
			this.lblEMail = new System.Windows.Forms.Label();
			this.tbDonate = new System.Windows.Forms.TextBox();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.menuItem1);
			// 
			// menuItem1
			// 
			this.menuItem1.Text = "Done";
			this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
			// 
			// lblName
			// 
			this.lblName.Location = new System.Drawing.Point(12, 8);
			this.lblName.Size = new System.Drawing.Size(152, 40);
			this.lblName.Text = "quabeTix SmartPhone Finder";
			this.lblName.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// lblVersion
			// 
			this.lblVersion.Location = new System.Drawing.Point(12, 48);
			this.lblVersion.Size = new System.Drawing.Size(152, 22);
			this.lblVersion.Text = "v.";
			this.lblVersion.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// lblEMail
			// 
			this.lblEMail.Font = new System.Drawing.Font("Nina", 11.25F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline);
			this.lblEMail.Location = new System.Drawing.Point(12, 70);
			this.lblEMail.Size = new System.Drawing.Size(152, 22);
			this.lblEMail.Text = "author@mail.example";
			this.lblEMail.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// tbDonate
			// 
			this.tbDonate.Font = new System.Drawing.Font("Nina", 9F, System.Drawing.FontStyle.Regular);
			this.tbDonate.Location = new System.Drawing.Point(3, 95);
			this.tbDonate.Multiline = true;
			this.tbDonate.ReadOnly = true;
			this.tbDonate.Size = new System.Drawing.Size(170, 82);
			this.tbDonate.Text = "Если вы хотите поддержать\r\nразвитие проекта:\r\nWebMoney\r\nZ000000000000\r\nR000000000" +
				"000";
			this.tbDonate.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// frmAbout
			// 
			this.BackColor = System.Drawing.Color.LemonChiffon;
			this.ClientSize = new System.Drawing.Size(176, 180);
			this.Controls.Add(this.lblEMail);
			this.Controls.Add(this.lblVersion);
			this.Controls.Add(this.lblName);
			this.Controls.Add(this.tbDonate);
			this.Menu = this.mainMenu1;
			this.Text = "About";
			this.Load += new System.EventHandler(this.frmAbout_Load);
		}
		#endregion

		private void frmAbout_Load(object sender, System.EventArgs e)
		{
			this.lblVersion.Text += Assembly.GetExecutingAssembly().GetName().Version.ToString();
		}

		private void menuItem1_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}

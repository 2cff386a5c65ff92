/*
 * Collects one phone number as a modal dialog. The caller checks DialogResult and then reads the
 * public tbPhoneNumber. The Save item sets OK and the Cancel item sets Cancel. The box starts as
 * "+" and asks for numeric input when the form loads.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Smartphone;

namespace PhoneFinder
{
	/// <summary>
	/// Summary description for frmAddPhone.
	/// </summary>
	public class frmAddPhone : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MainMenu mainMenu1;
		public System.Windows.Forms.TextBox tbPhoneNumber;
		private System.Windows.Forms.MenuItem miClose;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.MenuItem miCancel;

		public frmAddPhone()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			tbPhoneNumber.Focus();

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
			this.miClose = new System.Windows.Forms.MenuItem();
			this.miCancel = new System.Windows.Forms.MenuItem();
			this.tbPhoneNumber = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.miClose);
			this.mainMenu1.MenuItems.Add(this.miCancel);
			// 
			// miClose
			// 
			this.miClose.Text = "Сохранить";
			this.miClose.Click += new System.EventHandler(this.miClose_Click);
			// 
			// miCancel
			// 
			this.miCancel.Text = "Отмена";
			this.miCancel.Click += new System.EventHandler(this.miCancel_Click);
			// 
			// tbPhoneNumber
			// 
			this.tbPhoneNumber.Location = new System.Drawing.Point(8, 8);
			this.tbPhoneNumber.Size = new System.Drawing.Size(160, 25);
			this.tbPhoneNumber.Text = "+";
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Nina", 9.75F, System.Drawing.FontStyle.Regular);
			this.label1.Location = new System.Drawing.Point(8, 40);
			this.label1.Size = new System.Drawing.Size(160, 72);
			this.label1.Text = "Телефон вводится в международном формате, например +70000000000.";
			// 
			// frmAddPhone
			// 
			this.Controls.Add(this.label1);
			this.Controls.Add(this.tbPhoneNumber);
			this.Menu = this.mainMenu1;
			this.Text = "Добавление телефона";
			this.Load += new System.EventHandler(this.frmAddPhone_Load);

		}
		#endregion

		private void miClose_Click(object sender, System.EventArgs e)
		{
			// DialogResult must be set before Close so the caller's ShowDialog returns OK. The
			// text is handed back as typed, even if it is still only the initial "+".
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void miCancel_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		private void frmAddPhone_Load(object sender, System.EventArgs e)
		{
			tbPhoneNumber.Focus();
			// The input mode is requested on Load, after focus, when the text box already exists
			// on screen.
			InputModes.SetInputMode(this.tbPhoneNumber, InputModes.InputMode.Numbers);
		}
	}
}

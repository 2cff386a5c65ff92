/*
 * Edits a message template that the caller reads from the public tbMessage. Submenu items insert
 * the %SIM%, %IMEI%, %OpL%, %OpS% and %OpN% tokens, which the labels describe as SIM number, phone
 * IMEI, operator long and short names and network code. The form only inserts the tokens and never
 * expands them. Leaving through the menu always reports OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PhoneFinder
{
	/// <summary>
	/// Summary description for frmMessage.
	/// </summary>
	public class frmMessage : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem miExit;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem miSIM;
		private System.Windows.Forms.MenuItem miIMEI;
		private System.Windows.Forms.MenuItem miOp;
		private System.Windows.Forms.MenuItem miOpL;
		private System.Windows.Forms.MenuItem miOpS;
		private System.Windows.Forms.MenuItem miOpN;
		public System.Windows.Forms.TextBox tbMessage;

		public frmMessage()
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
			this.tbMessage = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.miExit = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.miSIM = new System.Windows.Forms.MenuItem();
			this.miIMEI = new System.Windows.Forms.MenuItem();
			this.miOp = new System.Windows.Forms.MenuItem();
			this.miOpL = new System.Windows.Forms.MenuItem();
			this.miOpS = new System.Windows.Forms.MenuItem();
			this.miOpN = new System.Windows.Forms.MenuItem();
			// 
			// tbMessage
			// 
			this.tbMessage.Font = new System.Drawing.Font("Nina", 9.75F, System.Drawing.FontStyle.Regular);
			this.tbMessage.Location = new System.Drawing.Point(8, 8);
			this.tbMessage.Multiline = true;
			this.tbMessage.Size = new System.Drawing.Size(164, 80);
			this.tbMessage.Text = "";
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Nina", 8.25F, System.Drawing.FontStyle.Regular);
			this.label1.Location = new System.Drawing.Point(4, 92);
			this.label1.Size = new System.Drawing.Size(168, 16);
			this.label1.Text = "%SIM% - номер SIM карты";
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Nina", 8.25F, System.Drawing.FontStyle.Regular);
			this.label2.Location = new System.Drawing.Point(4, 108);
			this.label2.Size = new System.Drawing.Size(168, 16);
			this.label2.Text = "%IMEI% - IMEI телефона";
			// 
			// label3
			// 
			this.label3.Font = new System.Drawing.Font("Nina", 8.25F, System.Drawing.FontStyle.Regular);
			this.label3.Location = new System.Drawing.Point(4, 124);
			this.label3.Size = new System.Drawing.Size(168, 16);
			this.label3.Text = "%OpL% -длинное имя оператора";
			// 
			// label4
			// 
			this.label4.Font = new System.Drawing.Font("Nina", 8.25F, System.Drawing.FontStyle.Regular);
			this.label4.Location = new System.Drawing.Point(4, 140);
			this.label4.Size = new System.Drawing.Size(168, 16);
			this.label4.Text = "%OpS% - короткое имя оператора";
			// 
			// label5
			// 
			this.label5.Font = new System.Drawing.Font("Nina", 8.25F, System.Drawing.FontStyle.Regular);
			this.label5.Location = new System.Drawing.Point(4, 156);
			this.label5.Size = new System.Drawing.Size(168, 16);
			this.label5.Text = "%OpN% - код сети";
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.miExit);
			this.mainMenu1.MenuItems.Add(this.menuItem1);
			// 
			// miExit
			// 
			this.miExit.Text = "Выход";
			this.miExit.Click += new System.EventHandler(this.miExit_Click);
			// 
			// menuItem1
			// 
			this.menuItem1.MenuItems.Add(this.miSIM);
			this.menuItem1.MenuItems.Add(this.miIMEI);
			this.menuItem1.MenuItems.Add(this.miOp);
			this.menuItem1.Text = "Сообщение";
			// 
			// miSIM
			// 
			this.miSIM.Text = "Номер SIM";
			this.miSIM.Click += new System.EventHandler(this.miSIM_Click);
			// 
			// miIMEI
			// 
			this.miIMEI.Text = "IMEI";
			this.miIMEI.Click += new System.EventHandler(this.miIMEI_Click);
			// 
			// miOp
			// 
			this.miOp.MenuItems.Add(this.miOpL);
			this.miOp.MenuItems.Add(this.miOpS);
			this.miOp.MenuItems.Add(this.miOpN);
			this.miOp.Text = "Оператор";
			// 
			// miOpL
			// 
			this.miOpL.Text = "Длинное имя";
			this.miOpL.Click += new System.EventHandler(this.miOpL_Click);
			// 
			// miOpS
			// 
			this.miOpS.Text = "Короткое имя";
			this.miOpS.Click += new System.EventHandler(this.miOpS_Click);
			// 
			// miOpN
			// 
			this.miOpN.Text = "Код сети";
			this.miOpN.Click += new System.EventHandler(this.miOpN_Click);
			// 
			// frmMessage
			// 
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.tbMessage);
			this.Menu = this.mainMenu1;
			this.Text = "Сообщение";

		}
		#endregion

		private void miSIM_Click(object sender, System.EventArgs e)
		{
			// Each insert goes at the end of the text, not at the cursor, with a space on both
			// sides. For example, "Lost" becomes "Lost %SIM% ".
			this.tbMessage.Text += " %SIM% ";
		}

		private void miIMEI_Click(object sender, System.EventArgs e)
		{
			this.tbMessage.Text += " %IMEI% ";
		}

		private void miOpL_Click(object sender, System.EventArgs e)
		{
			this.tbMessage.Text += " %OpL% ";
		}

		private void miOpS_Click(object sender, System.EventArgs e)
		{
			this.tbMessage.Text += " %OpS% ";
		}

		private void miOpN_Click(object sender, System.EventArgs e)
		{
			this.tbMessage.Text += " %OpN% ";
		}

		private void miExit_Click(object sender, System.EventArgs e)
		{
			// Exit is the only menu way out, so edits are always returned as accepted, with no
			// cancel path.
			this.DialogResult = DialogResult.OK;
			this.Close();
		}
	}
}

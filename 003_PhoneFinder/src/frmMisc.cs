/*
 * Holds a settings dialog and the combo box types it uses. TimeInterval pairs a number of seconds
 * with a display label. TimeComboBox selects an entry by that number. frmMisc fills two such lists
 * with fixed choices in its constructor and exposes its checkboxes and combo boxes publicly. The
 * caller sets them before showing the dialog and reads them back when DialogResult is OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PhoneFinder
{
	public class TimeInterval
	{
		private int TimeInSecond;
		private string NameTag;

		public TimeInterval(int Time, string Tag)
		{
			TimeInSecond = Time;
			NameTag = Tag;
		}

		public int Time
		{
			get
			{
				return TimeInSecond;
			}
		}
		/// <summary>
		/// ComboBox displays items through ToString, so the tag is the visible text while Time
		/// stays hidden.
		/// </summary>
		public override string ToString()
		{
			return NameTag;
		}
	}

	public class TimeComboBox : ComboBox
	{
		public void SelectedItemByTime(int Time)
		{
			// A time with no matching entry gives -1, which clears the selection instead of
			// throwing.
			this.SelectedIndex = IndexByTime(Time);
		}

		private int IndexByTime(int Time)
		{
			TimeInterval Interval;
			
			// Linear search that returns the first match. Every item must be a TimeInterval, or
			// the cast throws.
			for(int count=0; count < this.Items.Count; count++)
			{
				Interval = (TimeInterval)this.Items[count];
				if (Interval.Time == Time)
				{
					return count;
				}
				
			}
			return -1;
		}
	}
	/// <summary>
	/// Summary description for frmMisc.
	/// </summary>
	public class frmMisc : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem miSave;
		private System.Windows.Forms.MenuItem miCancel;
		public System.Windows.Forms.CheckBox cbRemLnk;
		public System.Windows.Forms.CheckBox cbPassEnable;
		public TimeComboBox comboIntervalSMS;
		private System.Windows.Forms.Label label1;
		public TimeComboBox comboIntervalSIM;
		private System.Windows.Forms.Label label2;
		public System.Windows.Forms.CheckBox cbTotalControl;

		public frmMisc()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Must run after InitializeComponent, because that method creates the combo boxes.
			InitializeComboBox();
		}

		private void InitializeComboBox()
		{
			// SMS choices run from 1800 s (30 minutes) up to 21600 s (6 hours), in hourly steps
			// after the first.
			comboIntervalSMS.Items.Add(new TimeInterval(1800,  "30 минут"));
			comboIntervalSMS.Items.Add(new TimeInterval(3600,  "1 час"));
			comboIntervalSMS.Items.Add(new TimeInterval(7200,  "2 часа"));
			comboIntervalSMS.Items.Add(new TimeInterval(10800, "3 часа"));
			comboIntervalSMS.Items.Add(new TimeInterval(14400, "4 часа"));
			comboIntervalSMS.Items.Add(new TimeInterval(18000, "5 часов"));
			comboIntervalSMS.Items.Add(new TimeInterval(21600, "6 часов"));

			// SIM polling choices run from 30 to 1800 seconds. A stored value outside this list
			// selects nothing.
			comboIntervalSIM.Items.Add(new TimeInterval(30,    "30 секунд"));
			comboIntervalSIM.Items.Add(new TimeInterval(60,    "1 минута"));
			comboIntervalSIM.Items.Add(new TimeInterval(300,   "5 минут"));
			comboIntervalSIM.Items.Add(new TimeInterval(600,   "10 минут"));
			comboIntervalSIM.Items.Add(new TimeInterval(1800,  "30 минут"));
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
			this.miSave = new System.Windows.Forms.MenuItem();
			this.miCancel = new System.Windows.Forms.MenuItem();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.cbRemLnk = new System.Windows.Forms.CheckBox();
			this.cbPassEnable = new System.Windows.Forms.CheckBox();
			this.comboIntervalSMS = new TimeComboBox();
			this.comboIntervalSIM = new TimeComboBox();
			this.cbTotalControl = new System.Windows.Forms.CheckBox();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.miSave);
			this.mainMenu1.MenuItems.Add(this.miCancel);
			// 
			// miSave
			// 
			this.miSave.Text = "Сохранить";
			this.miSave.Click += new System.EventHandler(this.miSave_Click);
			// 
			// miCancel
			// 
			this.miCancel.Text = "Отменить";
			this.miCancel.Click += new System.EventHandler(this.miCancel_Click);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(3, 75);
			this.label1.Size = new System.Drawing.Size(170, 22);
			this.label1.Text = "СМС через:";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(4, 25);
			this.label2.Size = new System.Drawing.Size(169, 22);
			this.label2.Text = "Опрос СИМ через:";
			// 
			// cbRemLnk
			// 
			this.cbRemLnk.Location = new System.Drawing.Point(3, 155);
			this.cbRemLnk.Size = new System.Drawing.Size(170, 22);
			this.cbRemLnk.Text = "Скрыть ярлык";
			// 
			// cbPassEnable
			// 
			this.cbPassEnable.Location = new System.Drawing.Point(3, 128);
			this.cbPassEnable.Size = new System.Drawing.Size(170, 22);
			this.cbPassEnable.Text = "Использовать пароль";
			// 
			// comboIntervalSMS
			// 
			this.comboIntervalSMS.Location = new System.Drawing.Point(3, 100);
			this.comboIntervalSMS.Size = new System.Drawing.Size(170, 22);
			// 
			// comboIntervalSIM
			// 
			this.comboIntervalSIM.Location = new System.Drawing.Point(3, 50);
			this.comboIntervalSIM.Size = new System.Drawing.Size(170, 22);
			// 
			// cbTotalControl
			// 
			this.cbTotalControl.Location = new System.Drawing.Point(3, 0);
			this.cbTotalControl.Size = new System.Drawing.Size(170, 22);
			this.cbTotalControl.Text = "Постоянная охрана";
			// 
			// frmMisc
			// 
			this.ClientSize = new System.Drawing.Size(176, 180);
			this.Controls.Add(this.cbTotalControl);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.comboIntervalSIM);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.comboIntervalSMS);
			this.Controls.Add(this.cbPassEnable);
			this.Controls.Add(this.cbRemLnk);
			this.Menu = this.mainMenu1;
			this.Text = "Разное";
			this.Load += new System.EventHandler(this.frmMisc_Load);
		}
		#endregion

		private void miSave_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void miCancel_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		private void frmMisc_Load(object sender, System.EventArgs e)
		{
			
		}

	}
}

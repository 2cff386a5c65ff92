/*
 * Runs a settings form that opens behind a full-size password panel and switches to the settings
 * menu once a password is accepted, a first password is set, or protection is off. Every handler
 * reads or writes state through the single SmartPhone object in smp and then redraws the alarm
 * label, the SIM label or the phone list from it. The list's checkboxes write each change straight
 * back to smp. Sending a test SMS fills placeholders in the stored message and sends it to each
 * checked number, one at a time.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using OpenNETCF.Phone;
using OpenNETCF.Phone.Sms;
using Microsoft.WindowsMobile.PocketOutlook;
using Smartphone;

namespace PhoneFinder
{
	public class frmSettings : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblSIMStatus;
		private System.Windows.Forms.ListView lvPhoneNumbers;
		private System.Windows.Forms.ColumnHeader chPhones;
		private System.Windows.Forms.MenuItem menuItem8;
		private System.Windows.Forms.Label lblAlarmStatus;
		private System.Windows.Forms.MenuItem menuItem14;
		private System.Windows.Forms.MenuItem miExit;
		private System.Windows.Forms.MenuItem miSettings;
		private System.Windows.Forms.MenuItem miStatus;
		private System.Windows.Forms.MenuItem miSIM;
		private System.Windows.Forms.MenuItem miPhones;
		private System.Windows.Forms.MenuItem miPhoneAdd;
		private System.Windows.Forms.MenuItem miPhoneRemove;
		private System.Windows.Forms.MenuItem miPhonesSwOn;
		private System.Windows.Forms.MenuItem miAlarmOn;
		private System.Windows.Forms.MenuItem miAlarmOff;
		private System.Windows.Forms.MenuItem miSIMSave;
		private System.Windows.Forms.MenuItem miSIMRemove;
		private System.Windows.Forms.MenuItem miSIMRemoveAll;
		private System.Windows.Forms.MenuItem miPhonesSwOff;
		private System.Windows.Forms.MenuItem miMessage;
		private System.Windows.Forms.MenuItem miMsgTest;
		private System.Windows.Forms.MenuItem miDone;
		private System.Windows.Forms.MenuItem miCancel;
		private System.Windows.Forms.MainMenu mainMenuSettings;
		private System.Windows.Forms.MainMenu mainMenuPass;
		private System.Windows.Forms.Panel panelPassword;
		private System.Windows.Forms.MenuItem miMsgMain;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox tbPass;
		private System.Windows.Forms.MenuItem miClearPass;
		private System.Windows.Forms.MenuItem miAbout;
		private System.Windows.Forms.MenuItem miMisc;
		private System.Windows.Forms.MenuItem miParameters;

		/// <summary>
		/// Shared by every handler. It is created in the constructor before any status method reads
		/// from it.
		/// </summary>
		SmartPhone smp;

		public frmSettings()
		{
			// Must run first: the three status methods below write into labels, menu items and the
			// list view that InitializeComponent creates.
			InitializeComponent();
			smp = new SmartPhone();
			SetAlarmStatus();
			SetSIMStatus();
			SetPhonesList();
		}

		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

        private void InitializeComponent()
        {
            this.mainMenuSettings = new System.Windows.Forms.MainMenu();
            this.miExit = new System.Windows.Forms.MenuItem();
            this.miSettings = new System.Windows.Forms.MenuItem();
            this.miStatus = new System.Windows.Forms.MenuItem();
            this.miAlarmOn = new System.Windows.Forms.MenuItem();
            this.miAlarmOff = new System.Windows.Forms.MenuItem();
            this.miSIM = new System.Windows.Forms.MenuItem();
            this.miSIMSave = new System.Windows.Forms.MenuItem();
            this.miSIMRemove = new System.Windows.Forms.MenuItem();
            this.menuItem8 = new System.Windows.Forms.MenuItem();
            this.miSIMRemoveAll = new System.Windows.Forms.MenuItem();
            this.miPhones = new System.Windows.Forms.MenuItem();
            this.miPhoneAdd = new System.Windows.Forms.MenuItem();
            this.miPhoneRemove = new System.Windows.Forms.MenuItem();
            this.menuItem14 = new System.Windows.Forms.MenuItem();
            this.miPhonesSwOn = new System.Windows.Forms.MenuItem();
            this.miPhonesSwOff = new System.Windows.Forms.MenuItem();
            this.miMsgMain = new System.Windows.Forms.MenuItem();
            this.miMessage = new System.Windows.Forms.MenuItem();
            this.miMsgTest = new System.Windows.Forms.MenuItem();
            this.miMisc = new System.Windows.Forms.MenuItem();
            this.miParameters = new System.Windows.Forms.MenuItem();
            this.miClearPass = new System.Windows.Forms.MenuItem();
            this.miAbout = new System.Windows.Forms.MenuItem();
            this.mainMenuPass = new System.Windows.Forms.MainMenu();
            this.miDone = new System.Windows.Forms.MenuItem();
            this.miCancel = new System.Windows.Forms.MenuItem();
            this.lblSIMStatus = new System.Windows.Forms.Label();
            this.lblAlarmStatus = new System.Windows.Forms.Label();
            this.lvPhoneNumbers = new System.Windows.Forms.ListView();
            this.chPhones = new System.Windows.Forms.ColumnHeader();
            this.panelPassword = new System.Windows.Forms.Panel();
            this.tbPass = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            // 
            // mainMenuSettings
            // 
            this.mainMenuSettings.MenuItems.Add(this.miExit);
            this.mainMenuSettings.MenuItems.Add(this.miSettings);
            // 
            // miExit
            // 
            this.miExit.Text = "Выход";
            this.miExit.Click += new System.EventHandler(this.miExit_Click);
            // 
            // miSettings
            // 
            this.miSettings.MenuItems.Add(this.miStatus);
            this.miSettings.MenuItems.Add(this.miSIM);
            this.miSettings.MenuItems.Add(this.miPhones);
            this.miSettings.MenuItems.Add(this.miMsgMain);
            this.miSettings.MenuItems.Add(this.miMisc);
            this.miSettings.Text = "Настройки";
            // 
            // miStatus
            // 
            this.miStatus.MenuItems.Add(this.miAlarmOn);
            this.miStatus.MenuItems.Add(this.miAlarmOff);
            this.miStatus.Text = "Охрана";
            // 
            // miAlarmOn
            // 
            this.miAlarmOn.Text = "Вкл";
            this.miAlarmOn.Click += new System.EventHandler(this.miAlarmOn_Click);
            // 
            // miAlarmOff
            // 
            this.miAlarmOff.Text = "Выкл";
            this.miAlarmOff.Click += new System.EventHandler(this.miAlarmOff_Click);
            // 
            // miSIM
            // 
            this.miSIM.MenuItems.Add(this.miSIMSave);
            this.miSIM.MenuItems.Add(this.miSIMRemove);
            this.miSIM.MenuItems.Add(this.menuItem8);
            this.miSIM.MenuItems.Add(this.miSIMRemoveAll);
            this.miSIM.Text = "SIM";
            // 
            // miSIMSave
            // 
            this.miSIMSave.Text = "Запомнить";
            this.miSIMSave.Click += new System.EventHandler(this.miSIMSave_Click);
            // 
            // miSIMRemove
            // 
            this.miSIMRemove.Text = "Забыть";
            this.miSIMRemove.Click += new System.EventHandler(this.miSIMRemove_Click);
            // 
            // menuItem8
            // 
            this.menuItem8.Text = "-";
            // 
            // miSIMRemoveAll
            // 
            this.miSIMRemoveAll.Text = "Очистить все";
            this.miSIMRemoveAll.Click += new System.EventHandler(this.miSIMRemoveAll_Click);
            // 
            // miPhones
            // 
            this.miPhones.MenuItems.Add(this.miPhoneAdd);
            this.miPhones.MenuItems.Add(this.miPhoneRemove);
            this.miPhones.MenuItems.Add(this.menuItem14);
            this.miPhones.MenuItems.Add(this.miPhonesSwOn);
            this.miPhones.MenuItems.Add(this.miPhonesSwOff);
            this.miPhones.Text = "Телефоны";
            // 
            // miPhoneAdd
            // 
            this.miPhoneAdd.Text = "Добавить";
            this.miPhoneAdd.Click += new System.EventHandler(this.miPhoneAdd_Click);
            // 
            // miPhoneRemove
            // 
            this.miPhoneRemove.Text = "Удалить";
            this.miPhoneRemove.Click += new System.EventHandler(this.miPhoneRemove_Click);
            // 
            // menuItem14
            // 
            this.menuItem14.Text = "-";
            // 
            // miPhonesSwOn
            // 
            this.miPhonesSwOn.Text = "Вкл. все";
            this.miPhonesSwOn.Click += new System.EventHandler(this.miPhonesSwOn_Click);
            // 
            // miPhonesSwOff
            // 
            this.miPhonesSwOff.Text = "Выкл. все";
            this.miPhonesSwOff.Click += new System.EventHandler(this.miPhonesSwOff_Click);
            // 
            // miMsgMain
            // 
            this.miMsgMain.MenuItems.Add(this.miMessage);
            this.miMsgMain.MenuItems.Add(this.miMsgTest);
            this.miMsgMain.Text = "Сообщение";
            // 
            // miMessage
            // 
            this.miMessage.Text = "Редактировать";
            this.miMessage.Click += new System.EventHandler(this.miMessage_Click);
            // 
            // miMsgTest
            // 
            this.miMsgTest.Text = "Тест отправки";
            this.miMsgTest.Click += new System.EventHandler(this.miMsgTest_Click);
            // 
            // miMisc
            // 
            this.miMisc.MenuItems.Add(this.miParameters);
            this.miMisc.MenuItems.Add(this.miClearPass);
            this.miMisc.MenuItems.Add(this.miAbout);
            this.miMisc.Text = "Параметры";
            // 
            // miParameters
            // 
            this.miParameters.Text = "Основные";
            this.miParameters.Click += new System.EventHandler(this.miParameters_Click);
            // 
            // miClearPass
            // 
            this.miClearPass.Text = "Сброс пароля";
            this.miClearPass.Click += new System.EventHandler(this.miClearPass_Click);
            // 
            // miAbout
            // 
            this.miAbout.Text = "О программе";
            this.miAbout.Click += new System.EventHandler(this.miAbout_Click);
            // 
            // mainMenuPass
            // 
            this.mainMenuPass.MenuItems.Add(this.miDone);
            this.mainMenuPass.MenuItems.Add(this.miCancel);
            // 
            // miDone
            // 
            this.miDone.Text = "Done";
            this.miDone.Click += new System.EventHandler(this.miDone_Click);
            // 
            // miCancel
            // 
            this.miCancel.Text = "Cancel";
            this.miCancel.Click += new System.EventHandler(this.miCancel_Click);
            // 
            // lblSIMStatus
            // 
            this.lblSIMStatus.Font = new System.Drawing.Font("Nina", 9F, System.Drawing.FontStyle.Regular);
            this.lblSIMStatus.Location = new System.Drawing.Point(4, 28);
            this.lblSIMStatus.Size = new System.Drawing.Size(170, 16);
            this.lblSIMStatus.Text = "SIM Status";
            // 
            // lblAlarmStatus
            // 
            this.lblAlarmStatus.Font = new System.Drawing.Font("Nina", 9F, System.Drawing.FontStyle.Regular);
            this.lblAlarmStatus.Location = new System.Drawing.Point(4, 4);
            this.lblAlarmStatus.Size = new System.Drawing.Size(170, 16);
            this.lblAlarmStatus.Text = "Alarm Status";
            // 
            // lvPhoneNumbers
            // 
            this.lvPhoneNumbers.CheckBoxes = true;
            this.lvPhoneNumbers.Columns.Add(this.chPhones);
            this.lvPhoneNumbers.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvPhoneNumbers.Location = new System.Drawing.Point(0, 48);
            this.lvPhoneNumbers.Size = new System.Drawing.Size(176, 132);
            this.lvPhoneNumbers.View = System.Windows.Forms.View.Details;
            this.lvPhoneNumbers.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.lvPhoneNumbers_ItemCheck);
            // 
            // chPhones
            // 
            this.chPhones.Text = "Телефоны";
            this.chPhones.Width = 174;
            // 
            // panelPassword
            // 
            this.panelPassword.Controls.Add(this.label1);
            this.panelPassword.Controls.Add(this.label2);
            this.panelPassword.Controls.Add(this.tbPass);
            this.panelPassword.Location = new System.Drawing.Point(0, 0);
            this.panelPassword.Size = new System.Drawing.Size(176, 180);
            // 
            // tbPass
            // 
            this.tbPass.Location = new System.Drawing.Point(12, 96);
            this.tbPass.PasswordChar = '*';
            this.tbPass.Size = new System.Drawing.Size(152, 24);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Nina", 11.25F, System.Drawing.FontStyle.Regular);
            this.label1.Location = new System.Drawing.Point(10, 4);
            this.label1.Size = new System.Drawing.Size(156, 40);
            this.label1.Text = "Установка нового пароля";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.label1.Visible = false;
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Nina", 11.25F, System.Drawing.FontStyle.Regular);
            this.label2.Location = new System.Drawing.Point(4, 72);
            this.label2.Size = new System.Drawing.Size(152, 22);
            this.label2.Text = "Введите пароль:";
            // 
            // frmSettings
            // 
            this.ClientSize = new System.Drawing.Size(176, 180);
            this.Controls.Add(this.panelPassword);
            this.Controls.Add(this.lblSIMStatus);
            this.Controls.Add(this.lblAlarmStatus);
            this.Controls.Add(this.lvPhoneNumbers);
            this.Font = new System.Drawing.Font("Nina", 9.75F, System.Drawing.FontStyle.Regular);
            this.Menu = this.mainMenuPass;
            this.Text = "Настройки";
            this.Load += new System.EventHandler(this.frmSettings_Load);
        }

        /// <summary>
        /// Entry point. Application.Run returns when this form closes, so every Close call in this
        /// form ends the program.
        /// </summary>
        static void Main()
		{
			System.Windows.Forms.Application.Run( new frmSettings() );
		}

		// Инициация выхода из программы
		private void miExit_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		// Событие - Сохранить новую SIM-карту
		private void miSIMSave_Click(object sender, System.EventArgs e)
		{
			smp.AddCurrentSim();
			// The SIM label is redrawn only when smp reports the SIM as valid after the add.
			if(smp.IsSimValid) SetSIMStatus();
		}

		// Событие - Забыть текущую SIM-карту
		private void miSIMRemove_Click(object sender, System.EventArgs e)
		{
			smp.DeleteCurrentSimNumber();
			SetSIMStatus();
		}

		// Событие - Очистить все известные SIM-карты
		private void miSIMRemoveAll_Click(object sender, System.EventArgs e)
		{
			smp.ClearSimNumbers();
			SetSIMStatus();
		}

		// Событие - Меню Вкл. Тест охраны
		private void miAlarmOn_Click(object sender, System.EventArgs e)
		{
			smp.GuardStatus = true;
			SetAlarmStatus();
		}

		// Событие - Меню Выкл. Тест охраны
		private void miAlarmOff_Click(object sender, System.EventArgs e)
		{
			smp.GuardStatus = false;
			SetAlarmStatus();
		}

		// Событие - Добавляем телефонный номер из списка
		private void miPhoneAdd_Click(object sender, System.EventArgs e)
		{
			// The typed number is stored enabled (true) only when the dialog returns OK. The
			// dialog is disposed either way.
			frmAddPhone fm = new frmAddPhone();

			if(fm.ShowDialog() == DialogResult.OK)
			{
				smp.SetPhoneNumber(fm.tbPhoneNumber.Text,true);
				SetPhonesList();
			}

			fm.Dispose();
		}

		// Событие - Включить все телефонные номера
		private void miPhonesSwOn_Click(object sender, System.EventArgs e)
		{			
			// Setting Checked also raises ItemCheck, so SetPhoneNumber runs once from that handler
			// and again here with the same value.
			foreach(ListViewItem phn in lvPhoneNumbers.Items)
			{
				phn.Checked = true;
				smp.SetPhoneNumber(phn.Text,true);
			}			
		}

		// Событие - Отключить все телефонные номера
		private void miPhonesSwOff_Click(object sender, System.EventArgs e)
		{			
			foreach(ListViewItem phn in lvPhoneNumbers.Items)
			{
				phn.Checked = false;
				smp.SetPhoneNumber(phn.Text,false);
			}		
		}

		// Событие - При вкл-выкл галочки телефонного номера
		private void lvPhoneNumbers_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
		{
			// ItemCheck fires before the box changes, so e.NewValue holds the coming state.
			// Convert.ToBoolean maps Unchecked (0) to false and Checked (1) to true.
			smp.SetPhoneNumber(lvPhoneNumbers.Items[e.Index].Text,Convert.ToBoolean(e.NewValue));
		}
		
		// Событие - Удаляем телефонный номер из списка
		private void miPhoneRemove_Click(object sender, System.EventArgs e)
		{
			// Collects the checked numbers into the prompt. For example, with A checked and B not,
			// the prompt lists only A and cnt is 1.
			int cnt = 0;
			string warnmsg = "Удалить телефоны:\r\n";

			foreach(ListViewItem phn in lvPhoneNumbers.Items)
			{
				if(phn.Checked) 
				{
					warnmsg += "  " + phn.Text + "\r\n";
					cnt++;
				}
			}
			
			if(cnt > 0) {
				// Button2 makes No the default, so pressing Enter deletes nothing.
				if(MessageBox.Show(warnmsg,"Внимание!",MessageBoxButtons.YesNo,MessageBoxIcon.Question,MessageBoxDefaultButton.Button2) == DialogResult.Yes)
				{
					foreach(ListViewItem phn in lvPhoneNumbers.Items)
					{
						if(phn.Checked) {
							smp.DeletePhoneNumber(phn.Text);
						}
					}
				}
				// Runs whether or not the user confirmed, so the list is always rebuilt from smp.
				SetPhonesList();
			}
		}

		// Вывод статуса Охраны
		private void SetAlarmStatus()
		{
			// Keeps the label and the two menu ticks in step, so only one of On/Off is ever
			// ticked.
			if(smp.GuardStatus)
			{
				lblAlarmStatus.Text = "Охрана: вкл.";
				lblAlarmStatus.ForeColor = Color.Green;
				miAlarmOff.Checked = false;
				miAlarmOn.Checked = true;
			}
			else
			{
				lblAlarmStatus.Text = "Охрана: выкл.";
				lblAlarmStatus.ForeColor = Color.Red;
				miAlarmOff.Checked = true;
				miAlarmOn.Checked = false;
			}
		}

		// Вывод статуса SIM-карты
		private void SetSIMStatus() 
		{
			// There are three outcomes: a known SIM (green), an unknown SIM when IntError is 0, or
			// an access error showing the IntError code. Both of the last two are shown in red.
			if(smp.IsSimValid) 
			{
				lblSIMStatus.Text = "SIM: известная (" + smp.Operator.LongName + ")";
				lblSIMStatus.ForeColor = System.Drawing.Color.Green;
				return;
			}
			else 
			{
				if(smp.IntError == 0) 
				{
					lblSIMStatus.Text = "SIM: неизвестная (" + smp.Operator.LongName + ")";
				}
				else 
				{
					lblSIMStatus.Text = "Ошибка доступа: " + smp.IntError.ToString();
				}
				lblSIMStatus.ForeColor = System.Drawing.Color.Red;
			}
		}

		// Обновляем список телефонов
		private void SetPhonesList() 
		{
			// Clears the view and refills it with the item objects that smp.AlarmPhones returns,
			// so the checkboxes show whatever state those items carry.
			lvPhoneNumbers.Items.Clear();

			foreach(ListViewItem phn in smp.AlarmPhones)
			{
				lvPhoneNumbers.Items.Add(phn);
			}
		}

		// Событие - При нажатии на меню Редактировать тест SMS-cообщения
		private void miMessage_Click(object sender, System.EventArgs e)
		{
			frmMessage fm = new frmMessage();

			fm.tbMessage.Text = smp.AlarmMessage;
			// The dialog result is ignored. A change is detected only by comparing the text
			// afterwards, and it is saved only on Yes, with No as the default.
			fm.ShowDialog();

			if(smp.AlarmMessage != fm.tbMessage.Text) 
			{
				if(MessageBox.Show("Сохранить изменения?","Внимание!",MessageBoxButtons.YesNo,MessageBoxIcon.Question,MessageBoxDefaultButton.Button2) == DialogResult.Yes)
				{
					smp.AlarmMessage = fm.tbMessage.Text;
				}
			}

			fm.Dispose();
		}

		// Событие - При выборе меню тест SMS-сообщений
		private void miMsgTest_Click(object sender, System.EventArgs e)
		{
			// The Pocket Outlook sender is the one used; the OpenNETCF one below takes the same
			// steps.
			SendSMSWM5();
		}

		// Отправляем сообщение (OpenNETCF.Phone)
		private void SendSMS()
		{
			// The prompt is built from the checked rows of the list view, and nothing is sent when
			// no row is checked.
			int cnt = 0;
			string warnmsg = "Отправить тестовое сообщение по телефонам:\r\n";

			foreach(ListViewItem phn in lvPhoneNumbers.Items)
			{
				if(phn.Checked) 
				{
					warnmsg += "  " + phn.Text + "\r\n";
					cnt++;
				}
			}

			if(cnt > 0) {
				if(MessageBox.Show(warnmsg,"Отправка SMS",MessageBoxButtons.YesNo,MessageBoxIcon.Question,MessageBoxDefaultButton.Button2) == DialogResult.Yes)
				{
					// Replace is case-sensitive. "SIM %SIM%" becomes "SIM " followed by
					// smp.SimNumber, while "%sim%" is left as it is.
					string message = smp.AlarmMessage;

					// Заменяем шаблоны
					message = message.Replace("%SIM%",smp.SimNumber);
					message = message.Replace("%IMEI%",smp.IMEI);
					message = message.Replace("%OpL%",smp.Operator.LongName);
					message = message.Replace("%OpS%",smp.Operator.ShortName);
					message = message.Replace("%OpN%",smp.Operator.NumName);

					// Рассылка сообщения
					foreach(ListViewItem phn in smp.AlarmPhones)
					{
						if(phn.Checked) 
						{
							try 
							{
								// Начинаем работу с библиотекой OpenNETCF.Phone
								Sms sm = new Sms(SmsMode.Send);
								// Each number is sent as an international address with its own Sms
								// object.
								sm.SendMessage(new SmsAddress(phn.Text,AddressType.International),message);
								// Завершение работы с библиотекой	
								MessageBox.Show("Сообщение отправлено на номер " + phn.Text + ".","",MessageBoxButtons.OK,MessageBoxIcon.Information,MessageBoxDefaultButton.Button1);
							} 
							catch (Exception ex) 
							{
								MessageBox.Show("Ошибка отправки сообщения на номер " + phn.Text + "!\r\n" + ex.Message,"Ошибка!",MessageBoxButtons.OK,MessageBoxIcon.Error,MessageBoxDefaultButton.Button1);
							}
						}
					}				
				}
			}
		}

		// Отправляем сообщение (Pocket Outlook)
		private void SendSMSWM5()
		{
			// Same confirmation step as SendSMS: the checked list-view rows are listed and
			// counted, and the method does nothing when cnt is 0.
			int cnt = 0;
			string warnmsg = "Отправить тестовое сообщение по телефонам:\r\n";

			foreach(ListViewItem phn in lvPhoneNumbers.Items)
			{
				if(phn.Checked) 
				{
					warnmsg += "  " + phn.Text + "\r\n";
					cnt++;
				}
			}

			if(cnt > 0) {
				if(MessageBox.Show(warnmsg,"Отправка SMS",MessageBoxButtons.YesNo,MessageBoxIcon.Question,MessageBoxDefaultButton.Button2) == DialogResult.Yes)
				{
					string message = smp.AlarmMessage;

					// Заменяем шаблоны
					message = message.Replace("%SIM%",smp.SimNumber);
					message = message.Replace("%IMEI%",smp.IMEI);
					message = message.Replace("%OpL%",smp.Operator.LongName);
					message = message.Replace("%OpS%",smp.Operator.ShortName);
					message = message.Replace("%OpN%",smp.Operator.NumName);

					// Each number has its own try block, so a failure on one number shows an error
					// box and the loop goes on to the next.
					foreach(ListViewItem phn in smp.AlarmPhones)
					{
						if(phn.Checked) 
						{
							try 
							{
								// Начинаем работу с библиотекой Microsoft.WindowsMobile.PocketOutlook
								SmsMessage smsMessage = new SmsMessage(phn.Text,message);
								// No delivery report is requested. The success box only confirms
								// that Send returned without throwing.
								smsMessage.RequestDeliveryReport = false;
								smsMessage.Send();
								// Завершение работы с библиотекой						
								MessageBox.Show("Сообщение отправлено на номер " + phn.Text + ".","",MessageBoxButtons.OK,MessageBoxIcon.Information,MessageBoxDefaultButton.Button1);
							} 
							catch (Exception ex) 
							{
								MessageBox.Show("Ошибка отправки сообщения на номер " + phn.Text + "!\r\n" + ex.Message,"Ошибка!",MessageBoxButtons.OK,MessageBoxIcon.Error,MessageBoxDefaultButton.Button1);
							}
						}
					}				
				}
			}
		}

		// События формы при загрузке
		private void frmSettings_Load(object sender, System.EventArgs e)
		{
			// The form starts with mainMenuPass and panelPassword covering the whole 176x180
			// client area, so the settings stay hidden until the panel is dismissed.
			tbPass.Focus();

			// Если первый запуск программы выводим предупреждение
			if(smp.IsFirstRun())
			{
				// On the first run the heading is shown, and a PasswordChar of '\0' turns masking
				// off so the new password is visible while typed.
				label1.Visible = true;
				tbPass.PasswordChar = '\0';
			}
			else
			{				
				// Если сброшен параметр пароля пропускаем панель ввода кода
				if(!smp.PasswordProtect)
				{
					// With protection off the panel is both hidden and disabled, and the menu is
					// swapped, so the password step is skipped entirely.
					panelPassword.Visible = false;
					panelPassword.Enabled = false;
					this.Menu = mainMenuSettings;
				}
			}
		}

		// Событие - Нажатие кнопки Done панели ввода/установки пароля
		private void miDone_Click(object sender, System.EventArgs e)
		{
			// This mirrors the branch in frmSettings_Load: on the first run the typed text becomes
			// the password, and otherwise it must pass validation.
			if(!smp.IsFirstRun())
			{
				// Проверяем пароль
				if(!smp.PasswordValidate(tbPass.Text)) 
				{				
					MessageBox.Show("Неверный пароль!","Ошибка!",MessageBoxButtons.OK,MessageBoxIcon.Error,MessageBoxDefaultButton.Button1);
					// A wrong password closes the form, which ends the program because this form
					// was passed to Application.Run.
					this.Close();
					return;
				}
			}
			else
			{
				smp.SetPassword(tbPass.Text);	
			}

			// Unlocks the settings the same way the no-password branch in frmSettings_Load does.
			panelPassword.Visible = false;
			panelPassword.Enabled = false;
			this.Menu = mainMenuSettings;
		}

		// Событие - Нажатие кнопки Cancel панели ввода/установки пароля
		private void miCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
		
		// Событие - При выборе пункта меню сброс пароля
		private void miClearPass_Click(object sender, System.EventArgs e)
		{
			// This only resets the stored password. The form stays unlocked, and the message says
			// a new password will be asked for on the next start.
			smp.ResetSettingsPassword();
			MessageBox.Show("Пароль сброшен. При следующем запуске будет запрошен новый пароль доступа к настройкам программы.","Внимание!" ,MessageBoxButtons.OK,MessageBoxIcon.Information,MessageBoxDefaultButton.Button1);
		}

		// Событие - При выборе пункта меню о программе
		private void miAbout_Click(object sender, System.EventArgs e)
		{
			frmAbout fm = new frmAbout();
			fm.ShowDialog();
			fm.Dispose();
		}

		/// <summary>
		/// This path has no leading drive or backslash. Its backup path swaps ".lnk" for ".old",
		/// which gives "Windows\\Start Menu\\SMPFinder.old".
		/// </summary>
		private const string LinkName = "Windows\\Start Menu\\SMPFinder.lnk";

		// Событие - При выборе пункта меню параметры
		private void miParameters_Click(object sender, System.EventArgs e)
		{
			bool lnkexist = System.IO.File.Exists(LinkName);
			string lnkbackup = LinkName.Replace(".lnk",".old");

			frmMisc fm = new frmMisc();

			// The box means "remove from startup", so it is ticked when the shortcut file is
			// absent.
			fm.cbRemLnk.Checked = !lnkexist;
			fm.cbPassEnable.Checked = smp.PasswordProtect;
			fm.cbTotalControl.Checked = smp.TotalSIMControl;
			fm.comboIntervalSIM.SelectedItemByTime(smp.SIMInterval);
			fm.comboIntervalSMS.SelectedItemByTime(smp.SMSInterval);
		
			fm.ShowDialog();

			if(fm.DialogResult == DialogResult.OK) 
			{
				// The settings are stored before the shortcut step, so an exception there cannot
				// undo them.
				smp.PasswordProtect = fm.cbPassEnable.Checked;
				smp.TotalSIMControl = fm.cbTotalControl.Checked;
				
				// The casts assume each combo box holds TimeInterval items with one selected.
				TimeInterval ti = (TimeInterval)fm.comboIntervalSIM.SelectedItem;
				smp.SIMInterval = ti.Time;
				ti = (TimeInterval)fm.comboIntervalSMS.SelectedItem;
				smp.SMSInterval = ti.Time;
				
				// Вкл/Выкл записи в автозагрузку
				try
				{
					if(fm.cbRemLnk.Checked) 
					{
						// Removing keeps a copy: the shortcut is first copied over any old backup
						// and then deleted. Restoring does the reverse.
						System.IO.File.Copy(LinkName,lnkbackup,true);
						System.IO.File.Delete(LinkName);
					} 
					else 
					{
						System.IO.File.Copy(lnkbackup,LinkName,true);
						System.IO.File.Delete(lnkbackup);
					}
				}
				catch
				{
				}
			}

			fm.Dispose();
		}

		private void CreateLnk() 
		{
			string assemblyPath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase);
		}

	}
}

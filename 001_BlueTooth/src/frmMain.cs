/*
 * Moves the primary Bluetooth radio one step around the cycle off, connectable, discoverable and
 * back to off, then quits. Main runs the form, the constructor hooks Shown, and the Shown handler
 * reads the radio's current mode, sets the next one and ends the application.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using InTheHand.Net;
using InTheHand.Net.Bluetooth;
using System.Net.Sockets;


namespace BlueTooth {
    public class frmMain : System.Windows.Forms.Form
    {
        private MainMenu _MainMenu;

        internal virtual MainMenu MainMenu
        {
            get { return _MainMenu; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                if (_MainMenu != null)
                {
                }
                _MainMenu = value;
                if (_MainMenu != null)
                {
                }
            }
        }

        public static void Main()
        {
            Application.Run(new frmMain());
        }

        public frmMain()
        {
            // The mode switch waits for Shown, so it runs only once the form is first displayed.
            Shown += new EventHandler(frmMain_Shown);
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.MainMenu = new System.Windows.Forms.MainMenu();
            this.ClientSize = new System.Drawing.Size(138, 58);
            this.ControlBox = false;
            this.MaximizeBox = false;
            this.Menu = this.MainMenu;
            this.MinimizeBox = false;
            this.Text = "Bluetooth";
        }


        private void frmMain_Shown(object sender, EventArgs e)
        {
            // Each run advances one step: a radio found off becomes connectable, the next run
            // makes it discoverable, and the run after that powers it off.
            if (BluetoothRadio.PrimaryRadio.Mode == RadioMode.PowerOff)
            {
                this.Text = "Bluetooth включен";
                BluetoothRadio.PrimaryRadio.Mode = RadioMode.Connectable;
                Application.Exit();
            }
            else if (BluetoothRadio.PrimaryRadio.Mode == RadioMode.Connectable)
            {
                this.Text = "Bluetooth обнаружение";
                BluetoothRadio.PrimaryRadio.Mode = RadioMode.Discoverable;
                Application.Exit();
            }
            else if (BluetoothRadio.PrimaryRadio.Mode == RadioMode.Discoverable)
            {
                this.Text = "Bluetooth выключен";
                BluetoothRadio.PrimaryRadio.Mode = RadioMode.PowerOff;
                Application.Exit();
            }
            else
            {
                // Any other mode leaves the radio unchanged and just exits.
                Application.Exit();
            }
        }


    }
} //end of root namespace

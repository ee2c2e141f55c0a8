/*
 * Runs a kiosk login screen as three stacked panels: a chooser between the NedarimPlus and
 * local-server login methods, a user-name/password form, and a details panel showing the logged-in
 * user's credit and profile. Logins run through UserDetails.LoginUser(), on a worker thread for
 * the normal path, and results are marshalled back with Invoke into ShowLogin or ShoError. A chip
 * or barcode can also log a user in: Parent_KeyUp collects fast keystrokes until Enter while
 * isFirstTimeLogin is true. Confirming on the details panel raises UserLoginSeccess with
 * CurrentUserDetails. Some NedarimPlus users can also buy a special profile, which re-logs them in
 * to refresh credit.
 */
using KioskStartup;
using MelreNor.LocalSeferServerReference;
using Licensing.Crypto;
using Logging;
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.ServiceModel;
using System.Threading;
using System.Windows.Forms;

namespace MelreNor.UserControls
{
  /// <summary>
  /// StartControl must be called after the control has a Parent, and that Parent must be a Form,
  /// since later steps cast it to set AcceptButton and CancelButton.
  /// </summary>
  public class LoginControlV2 : UserControl
  {
    /// <summary>
    /// Chooses the login kind: true builds NedarimPlusUserDetails, false builds
    /// LocalSaferUserDetails; also picks the captions and icon in ShowLoginTogether.
    /// </summary>
    private bool useCompany;
    /// <summary>
    /// Gates chip/barcode input in Parent_KeyUp; RetResetControl sets it to true and the first
    /// timer2 tick sets it to false.
    /// </summary>
    private bool isFirstTimeLogin = true;
    /// <summary>
    /// The user last shown by ShowLogin; the profile purchase flow reads and updates it.
    /// </summary>
    private UserDetails loggedUserDetails;
    private Thread startWorkThread;
    /// <summary>
    /// Keystrokes collected since the last pause longer than 100 ms; cleared in Parent_KeyUp.
    /// </summary>
    private string barcodeString = "";
    private DateTime startBarcodeTime;
    private Thread changeProfileThread;
    private IContainer components = null;
    private Label label31;
    private Label lPlus;
    private Button btnRedarim;
    private Button btnLocalLogin;
    private Button btnChooseOtherKiosk;
    public TextBox txtUserName;
    private TextBox txtUserPassword;
    public Button btnOK;
    private Label label2;
    private Label label1;
    private Panel pnlLoginTogether;
    private PictureBox pbUserTypeSelectedL;
    private Label lblLoginTypeText;
    private Panel pnlLogoTogetherX;
    private Panel pbLoginWait;
    private Button button13;
    private Label label8;
    private PictureBox pbLoading;
    private Panel pnlUserDetails;
    private Label label4;
    public Button buttonCancel;
    private Button btnBuy;
    private Label label7;
    private Label label5;
    private Label lblError;
    private PictureBox PBoX;
    private System.Windows.Forms.Timer timer2;
    private Button button44;
    private Panel pnlChooseSpecialUser;
    private ComboBox cmbProfiles;
    private Label lblProfileCost;
    private Label label6;
    public Button btnCacnelBuy;
    private Button btnActivateProfile;
    private Button button7;
    private Button button14;
    private System.Windows.Forms.Timer timer1;
    private Button button16;
    private Button button3;

    /// <summary>
    /// Raised by btnBuy_Click and button44_Click with CurrentUserDetails.
    /// </summary>
    public event LoginControlV2.LoginSuccess UserLoginSeccess;

    public LoginControlV2()
    {
      this.InitializeComponent();
    }

    /// <summary>
    /// Set on each successful login path, and by a barcode login with a negative return code;
    /// RetResetControl does not clear it.
    /// </summary>
    public UserDetails CurrentUserDetails { get; private set; }

    public void StartControl()
    {
      this.btnRedarim.Visible = KioskApp.AppSettings.UseNedarimLoginMethode;
      this.btnLocalLogin.Visible = KioskApp.AppSettings.UseLocalServerLoginMethode;
      this.pnlLoginTogether.Visible = false;
      // Each call adds another handler, so calling StartControl twice makes every key event run
      // Parent_KeyUp twice.
      this.Parent.KeyUp += new KeyEventHandler(this.Parent_KeyUp);
      this.Focus();
    }

    /// <summary>
    /// Uses Invoke so worker threads can call it; it empties both text boxes before showing the
    /// message.
    /// </summary>
    private void ShoError(string errMessage)
    {
      this.Invoke(new Action(() =>
      {
        this.txtUserPassword.Text = this.txtUserName.Text = "";
        this.lblError.Text = errMessage;
        this.lblError.Visible = true;
      }));
    }

    private void ShowLoginTogether()
    {
      this.label2.Text = this.useCompany ? "כניסה בהתאגדות" : "כניסה באבא";
      this.label1.Text = this.useCompany ? "כהל קיוסק" : "L + Kiosk";
      // timer2 has no Interval set, so the WinForms default of 100 ms applies and barcode input
      // stays open only briefly after this panel appears.
      this.timer2.Enabled = true;
      ((Form) this.Parent).AcceptButton = this.btnOK;
      ((Form) this.Parent).CancelButton = this.btnChooseOtherKiosk;
      // PBoX is hidden and serves only as the holder of the local-login image.
      this.pbUserTypeSelectedL.BackgroundImage = this.useCompany ? this.btnRedarim.BackgroundImage : this.PBoX.BackgroundImage;
      this.pnlLogoTogetherX.Visible = false;
      this.pnlLoginTogether.Visible = true;
      this.pnlUserDetails.Visible = false;
      this.txtUserName.Focus();
    }

    /// <summary>
    /// Returns to the chooser panel and re-arms barcode input; loggedUserDetails and
    /// CurrentUserDetails keep their values.
    /// </summary>
    private void RetResetControl()
    {
      this.isFirstTimeLogin = true;
      this.txtUserPassword.Text = this.txtUserName.Text = "";
      this.pnlLogoTogetherX.Visible = true;
      this.pnlLoginTogether.Visible = false;
      this.pnlUserDetails.Visible = false;
    }

    /// <summary>
    /// Can be called from any thread because the work is done through Invoke; the worker paths also
    /// call it from inside an Invoke, where it runs at once.
    /// </summary>
    private void ShowLogin(UserDetails userDetails)
    {
      this.Invoke(new Action(() =>
      {
        this.timer2.Enabled = true;
        this.txtUserPassword.Text = this.txtUserName.Text = "";
        this.loggedUserDetails = userDetails;
        this.button7.Visible = false;
        try
        {
          // The special-profile offer applies only when the object's exact type is
          // NedarimPlusUserDetails and its current profile rowid is 1; button7 appears only if the
          // filtered list, sorted by MinuteCost, has rows.
          if (userDetails.GetType() == typeof (NedarimPlus.NedarimPlusUserDetails) && this.loggedUserDetails.UserProfile.rowid == 1L)
          {
            DataView dataView = new DataView(KioskApp.SaferServer.GetProfiles(), "ProfileSpecial=1", "MinuteCost", DataViewRowState.CurrentRows);
            this.cmbProfiles.DataSource = dataView;
            this.cmbProfiles.DisplayMember = "ProfileName";
            this.cmbProfiles.ValueMember = "rowid";
            if (this.cmbProfiles.Items.Count > 0)
              this.button7.Visible = true;
          }
        }
        catch (Exception ex)
        {
          MessageBox.Show(ex.Message);
        }
        // Admin and SuperUser types get the management, restart and shutdown buttons; every other
        // type has them hidden again, so nothing carries over from a previous user.
        this.button44.Visible = userDetails.LoginUserDetails.UserType == UserType.SuperUser || userDetails.LoginUserDetails.UserType == UserType.Admin;
        this.button3.Visible = this.button16.Visible = userDetails.LoginUserDetails.UserType == UserType.SuperUser || userDetails.LoginUserDetails.UserType == UserType.Admin;
        ((Form) this.Parent).AcceptButton = this.btnBuy;
        ((Form) this.Parent).CancelButton = this.buttonCancel;
        // From here Enter triggers btnBuy and Escape triggers buttonCancel on the parent form.
        try
        {
          this.pnlLogoTogetherX.Visible = false;
          this.pnlLoginTogether.Visible = false;
          this.pnlUserDetails.Visible = true;
          this.label7.Text = "׳©׳׳•׳ " + userDetails.LoginUserDetails.FirstName + " " + userDetails.LoginUserDetails.LastName;
          this.label4.Text = CryptoHelper.DecryptResourceString(60786) + userDetails.Credit.ToString("C");
          this.label5.Text = "׳›׳ ׳™׳¡׳”: " + userDetails.UserProfile.MinuteCost.ToString() + "  ׳œ׳“׳§׳” ׳”׳“׳₪׳¡׳” " + userDetails.UserProfile.PageBwCost.ToString() + "   ׳׳©׳¨׳“   " + this.loggedUserDetails.UserProfile.ProfileName + "    " + this.loggedUserDetails.LoginUserDetails.ProfileExpDate.ToShortDateString();
          // IsTest makes the free-user login able to continue even when Allowed is false.
          this.btnBuy.Enabled = userDetails.LoginUserDetails.Allowed || userDetails.IsTest;
          this.btnBuy.Focus();
          if (KioskApp.AppSettings.UseNedarimLoginMethode || KioskApp.AppSettings.UseLocalServerLoginMethode)
            this.timer1.Enabled = true;
        }
        catch (Exception ex)
        {
          MessageBox.Show(ex.Message);
        }
      }));
    }

    private void rbLocalServerLoginMethode_Click(object sender, EventArgs e)
    {
      this.useCompany = false;
      this.ShowLoginTogether();
    }

    private void rbUserNedarimPlus_Click(object sender, EventArgs e)
    {
      this.useCompany = true;
      this.ShowLoginTogether();
    }

    private void btnChooseOtherKiosk_Click(object sender, EventArgs e)
    {
      try
      {
        // Stops a login that is still waiting for the server before going back to the chooser.
        if (this.startWorkThread != null && this.startWorkThread.IsAlive)
          this.startWorkThread.Abort();
        this.txtUserName.Enabled = this.btnOK.Enabled = this.txtUserPassword.Enabled = true;
        this.pbLoginWait.Visible = false;
      }
      catch (Exception ex)
      {
        FileLogger.LogException("startWork Error ", ex);
      }
      this.RetResetControl();
    }

    private void Parent_KeyUp(object sender, KeyEventArgs e)
    {
      if (!this.isFirstTimeLogin)
        return;
      // A scanner sends its characters a few ms apart, so the buffer survives; a human pause of,
      // say, 300 ms clears it. The reset happens before the Enter check, so an Enter pressed more
      // than 100 ms after the last character sees an empty buffer and does nothing.
      if ((DateTime.Now - this.startBarcodeTime).TotalMilliseconds > 100.0)
        this.barcodeString = "";
      this.startBarcodeTime = DateTime.Now;
      if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Return)
      {
        string barcodeString = this.barcodeString;
        if (barcodeString.Length <= 0)
          return;
        int returnCode = 0;
        try
        {
          // A return code of 0 stops here; a negative code still replaces CurrentUserDetails but
          // skips the details panel; only a positive code shows it.
          LoginUserDetails loginUserDetails = KioskApp.SaferServer.LoginUserByChip(out returnCode, barcodeString);
          if (returnCode == 0)
            return;
          LocalSaferUserDetails userDetails = new LocalSaferUserDetails(loginUserDetails);
          userDetails.UserType = UserTypeEnum.Local;
          this.CurrentUserDetails = userDetails;
          if (returnCode <= 0)
            return;
          this.ShowLogin(userDetails);
        }
        catch (Exception ex)
        {
          MessageBox.Show(ex.Message);
        }
      }
      else
        this.barcodeString += ((char) e.KeyValue).ToString();
    }

    private void btnOK_Click(object sender, EventArgs e)
    {
      // Credentials equal to the configured free user bypass the server thread and call LoginUser
      // synchronously on the UI thread as a test Free user.
      if (KioskApp.AppSettings.FreeUserCode == this.txtUserName.Text && KioskApp.AppSettings.FreeUserPassword == this.txtUserPassword.Text)
      {
        LocalSaferUserDetails userDetails = new LocalSaferUserDetails()
        {
          UserName = "׳—׳™׳ ׳",
          UserPassword = this.txtUserPassword.Text,
          IsTest = true
        };
        userDetails.UserType = UserTypeEnum.Free;
        switch (userDetails.LoginUser())
        {
          case UserLoginState.Success:
            this.CurrentUserDetails = userDetails;
            this.ShowLogin(this.CurrentUserDetails);
            return;
          case UserLoginState.InValid:
            this.ShoError("׳©׳ ׳׳©׳×׳׳© ׳׳• ׳¡׳™׳¡׳׳” ׳©׳’׳•׳™׳™׳");
            this.txtUserName.Focus();
            return;
          // States other than Success and InValid leave the form unchanged with no message.
          default:
            return;
        }
      }
      else
      {
        // Inputs stay disabled and the wait panel shown until the worker's final Invoke re-enables
        // them.
        this.txtUserName.Enabled = this.btnOK.Enabled = this.txtUserPassword.Enabled = false;
        this.pbLoginWait.Visible = true;
        this.startWorkThread = new Thread(() =>
        {
          try
          {
            UserDetails userDetails;
            if (this.useCompany)
            {
              userDetails = new NedarimPlus.NedarimPlusUserDetails()
              {
                UserName = this.txtUserName.Text,
                UserPassword = this.txtUserPassword.Text
              };
              userDetails.UserType = UserTypeEnum.NedarimPlus;
            }
            else
              userDetails = new LocalSaferUserDetails()
              {
                UserName = this.txtUserName.Text,
                UserPassword = this.txtUserPassword.Text
              };
            // LoginUser runs here, off the UI thread; its answer is handled on the UI thread
            // through Invoke, so each branch can touch controls directly.
            UserLoginState state = userDetails.LoginUser();
            this.Invoke(new Action(() =>
            {
              switch (state)
              {
                case UserLoginState.Success:
                  this.CurrentUserDetails = userDetails;
                  this.ShowLogin(this.CurrentUserDetails);
                  break;
                case UserLoginState.Lock:
                  this.ShoError("׳׳ ׳”׳׳™׳©׳™ ׳ ׳—׳¡׳");
                  break;
                case UserLoginState.InValid:
                  this.ShoError("׳©׳ ׳׳©׳×׳׳© ׳׳• ׳¡׳™׳¡׳׳” ׳©׳’׳•׳™׳™׳");
                  this.txtUserName.Focus();
                  break;
                // After the message the screen goes back to the chooser.
                case UserLoginState.ConnactionError:
                  this.ShoError("׳‘׳¢׳™׳” ׳‘׳”׳×׳—׳‘׳¨׳•׳× ׳׳©׳¨׳×");
                  this.RetResetControl();
                  break;
                default:
                  this.ShoError("׳©׳’׳™׳׳” ׳‘׳₪׳×׳™׳—׳× ׳§׳‘׳¦׳™׳ ׳”׳×׳•׳›׳ ׳” ׳ ׳₪׳×׳—׳” ׳₪׳ ׳™׳” ׳׳©׳¨׳“ ׳₪׳™׳×׳•׳—");
                  break;
              }
            }));
          }
          catch (EndpointNotFoundException)
          {
            // This WCF exception gets its own message; any other exception is logged and its text
            // shown.
            this.ShoError("׳’׳¨׳¡׳× ׳”׳×׳•׳›׳ ׳” ׳©׳׳£ ׳”׳“׳₪׳¡׳” ׳׳©׳׳” ׳׳ ׳¨׳¦׳” ׳‘׳¢׳‘׳•׳“׳”");
          }
          catch (Exception ex)
          {
            FileLogger.LogException("btnOK_Click clic Error ", ex);
            this.ShoError(ex.Message);
          }
          // Runs after the try and both catch blocks, so the inputs come back on every outcome.
          this.Invoke(new Action(() =>
          {
            this.txtUserName.Focus();
            this.pbLoginWait.Visible = false;
            this.txtUserName.Enabled = this.btnOK.Enabled = this.txtUserPassword.Enabled = true;
          }));
        });
        // A background thread does not keep the process alive if the application exits mid-login.
        this.startWorkThread.IsBackground = true;
        this.startWorkThread.Start();
      }
    }

    private void txtUserName_TextChanged(object sender, EventArgs e)
    {
      this.btnOK.Enabled = this.txtUserPassword.Text.Length > 0 && this.txtUserName.Text.Length > 0;
      // A user name of exactly 9 characters moves focus to the password box, so typing goes
      // straight into it.
      if (this.txtUserName.Text.Length == 9)
        this.txtUserPassword.Focus();
      this.lblError.Visible = false;
    }

    private void txtUserPassword_TextChanged(object sender, EventArgs e)
    {
      this.btnOK.Enabled = this.txtUserPassword.Text.Length > 0 && this.txtUserName.Text.Length > 0;
      this.lblError.Visible = false;
    }

    private void buttonCancel_Click(object sender, EventArgs e)
    {
      this.RetResetControl();
    }

    private void btnBuy_Click(object sender, EventArgs e)
    {
      // The reset does not clear CurrentUserDetails, so the handler still receives the logged-in
      // user.
      this.RetResetControl();
      if (this.UserLoginSeccess == null)
        return;
      this.UserLoginSeccess(this, this.CurrentUserDetails);
    }

    /// <summary>
    /// Fires once per enabling, because it disables itself; this closes the barcode window.
    /// </summary>
    private void timer2_Tick(object sender, EventArgs e)
    {
      this.isFirstTimeLogin = false;
      this.timer2.Enabled = false;
    }

    /// <summary>
    /// Only works after ShowLogin has set loggedUserDetails; it opens the manager form and then
    /// raises the login event as btnBuy does.
    /// </summary>
    private void button44_Click(object sender, EventArgs e)
    {
      if (this.loggedUserDetails == null)
        return;
      try
      {
        new SaferManagerConsole.frmMain().Show();
        if (this.UserLoginSeccess == null)
          return;
        this.UserLoginSeccess(this, this.CurrentUserDetails);
      }
      catch (Exception ex)
      {
        MessageBox.Show("׳©׳’׳™׳׳× ׳₪׳×׳™׳—׳× ׳‘׳§׳¨׳” " + ex.Message);
      }
    }

    private void btnCacnelBuy_Click(object sender, EventArgs e)
    {
      this.pnlChooseSpecialUser.Visible = false;
      if (this.changeProfileThread == null || !this.changeProfileThread.IsAlive)
        return;
      this.changeProfileThread.Abort();
      this.Invoke(new Action(() => this.pnlChooseSpecialUser.Visible = false));
    }

    private void btnActivateProfile_Click(object sender, EventArgs e)
    {
      this.btnActivateProfile.Enabled = false;
      try
      {
        // SelectedValue is the row's rowid through ValueMember, so a value of "7" gives profileId
        // 7; if nothing is selected the exception reaches the outer catch and no thread starts.
        int profileId = int.Parse(this.cmbProfiles.SelectedValue.ToString());
        try
        {
          DataRowView selectedItem = (DataRowView) this.cmbProfiles.SelectedItem;
          // ProfileCost must be stored as a double: the boxed value is unboxed to double first,
          // then converted to decimal for the comparison with Credit.
          decimal profileCost = (decimal) (double) selectedItem["ProfileCost"];
          int profileDays = (int) selectedItem["ProfileDays"];
          if (profileCost > this.loggedUserDetails.Credit)
          {
            MessageBox.Show("׳׳™׳ ׳™׳×׳¨׳•׳×  ׳׳¨׳›׳™׳©׳× ׳₪׳¨׳•׳₪׳™׳");
            // The inner catch only shows the error, so a failed price check still goes on to the
            // activation below.
            this.Invoke(new Action(() => this.btnActivateProfile.Enabled = true));
            return;
          }
        }
        catch (Exception ex)
        {
          MessageBox.Show(ex.Message);
        }
        this.pbLoginWait.Visible = true;
        this.changeProfileThread = new Thread(() =>
        {
          // On success the cost is debited, the user is logged out, Debit is reset to zero, and
          // after 100 ms the user logs in again; ShowLogin then redraws the panel with the
          // refreshed credit.
          if (KioskApp.SaferServer.SetProfileForUser(this.loggedUserDetails.LoginUserDetails.rowid, profileId, default (DateTime)))
          {
            this.loggedUserDetails.AddDebit((decimal) KioskApp.SaferServer.GetProfile(profileId).ProfileCost);
            this.loggedUserDetails.LogoutUser();
            this.loggedUserDetails.Debit = decimal.Zero;
            Thread.Sleep(100);
            this.loggedUserDetails.LoginUser();
            FileLogger.LogTimestamped(CryptoHelper.DecryptResourceString(61474) + this.loggedUserDetails.Credit.ToString());
            this.Invoke(new Action(() => this.ShowLogin(this.loggedUserDetails)));
          }
          // Runs whether or not SetProfileForUser succeeded.
          this.Invoke(new Action(() =>
          {
            this.pbLoginWait.Visible = false;
            this.pnlChooseSpecialUser.Visible = false;
          }));
        })
        {
          IsBackground = true
        };
        this.changeProfileThread.Start();
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message);
      }
    }

    private void cmbProfiles_SelectedIndexChanged(object sender, EventArgs e)
    {
      try
      {
        DataRowView selectedItem = (DataRowView) this.cmbProfiles.SelectedItem;
        int days = (int) selectedItem["ProfileDays"];
        double profileCost = (double) selectedItem["ProfileCost"];
        // The expiry shown is today plus ProfileDays, so 30 days on the 1st of a 31-day month
        // shows the 31st.
        this.lblProfileCost.Text = "׳×׳₪׳•׳’׳× ׳₪׳¨׳•׳₪׳™׳ ׳‘׳¢׳׳•׳×  " + profileCost.ToString("C") + " ׳‘׳×׳•׳§׳£ ׳¢׳“ " + DateTime.Today.AddDays(days).ToShortDateString();
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message);
      }
    }

    private void button7_Click(object sender, EventArgs e)
    {
      this.pnlChooseSpecialUser.Visible = true;
    }

    /// <summary>
    /// timer1 runs once for 60000 ms after ShowLogin and only switches itself off.
    /// </summary>
    private void timer1_Tick(object sender, EventArgs e)
    {
      this.timer1.Enabled = false;
    }

    private void button3_Click(object sender, EventArgs e)
    {
      // Only Yes proceeds; the Windows shutdown command with /s /t 0 powers off at once.
      if (MessageBox.Show("׳”׳׳ ׳׳×׳” ׳‘׳˜׳•׳— ׳©׳‘׳¨׳¦׳•׳ ׳ ׳“׳—׳•׳£ ׳׳×  ׳”׳×׳•׳›׳ ׳”?", "", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation) != DialogResult.Yes)
        return;
      Process.Start(new ProcessStartInfo("shutdown", "/s /t 0")
      {
        CreateNoWindow = true,
        UseShellExecute = false
      });
    }

    private void button16_Click(object sender, EventArgs e)
    {
      // Only Yes proceeds; /r /t 0 restarts Windows at once.
      if (MessageBox.Show("׳”׳׳ ׳׳×׳” ׳‘׳˜׳•׳— ׳©׳‘׳¨׳¦׳•׳ ׳׳¤׳¡׳•׳§ ׳׳×  ׳”׳×׳•׳›׳ ׳”", "", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation) != DialogResult.Yes)
        return;
      Process.Start(new ProcessStartInfo("shutdown", "/r /t 0")
      {
        CreateNoWindow = true,
        UseShellExecute = false
      });
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }

    /// <summary>
    /// Lays out the three main panels at almost the same spot so that only Visible decides which is
    /// seen, with pnlChooseSpecialUser nested inside pnlUserDetails; button14 is created hidden and
    /// has no click handler attached.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new Container();
      this.label31 = new Label();
      this.lPlus = new Label();
      this.btnChooseOtherKiosk = new Button();
      this.txtUserName = new TextBox();
      this.txtUserPassword = new TextBox();
      this.btnOK = new Button();
      this.label2 = new Label();
      this.label1 = new Label();
      this.pnlLoginTogether = new Panel();
      this.PBoX = new PictureBox();
      this.pbUserTypeSelectedL = new PictureBox();
      this.lblLoginTypeText = new Label();
      this.lblError = new Label();
      this.pbLoginWait = new Panel();
      this.button13 = new Button();
      this.label8 = new Label();
      this.pbLoading = new PictureBox();
      this.pnlLogoTogetherX = new Panel();
      this.btnRedarim = new Button();
      this.btnLocalLogin = new Button();
      this.pnlUserDetails = new Panel();
      this.pnlChooseSpecialUser = new Panel();
      this.cmbProfiles = new ComboBox();
      this.lblProfileCost = new Label();
      this.label6 = new Label();
      this.btnCacnelBuy = new Button();
      this.btnActivateProfile = new Button();
      this.button16 = new Button();
      this.button3 = new Button();
      this.button14 = new Button();
      this.button7 = new Button();
      this.button44 = new Button();
      this.label5 = new Label();
      this.label4 = new Label();
      this.buttonCancel = new Button();
      this.btnBuy = new Button();
      this.label7 = new Label();
      this.timer2 = new System.Windows.Forms.Timer(this.components);
      this.timer1 = new System.Windows.Forms.Timer(this.components);
      this.pnlLoginTogether.SuspendLayout();
      ((ISupportInitialize) this.PBoX).BeginInit();
      ((ISupportInitialize) this.pbUserTypeSelectedL).BeginInit();
      this.pbLoginWait.SuspendLayout();
      ((ISupportInitialize) this.pbLoading).BeginInit();
      this.pnlLogoTogetherX.SuspendLayout();
      this.pnlUserDetails.SuspendLayout();
      this.pnlChooseSpecialUser.SuspendLayout();
      this.SuspendLayout();
      this.label31.Dock = DockStyle.Top;
      this.label31.Font = new Font(CryptoHelper.DecryptResourceString(3544), 20f, FontStyle.Regular, GraphicsUnit.Point, (byte) 177);
      this.label31.ForeColor = Color.White;
      this.label31.Location = new Point(0, 0);
      this.label31.Name = CryptoHelper.DecryptResourceString(5880);
      this.label31.RightToLeft = RightToLeft.Yes;
      this.label31.Size = new Size(328, 80);
      this.label31.TabIndex = 0;
      this.label31.Text = CryptoHelper.DecryptResourceString(32078);
      this.label31.TextAlign = ContentAlignment.MiddleCenter;
      this.lPlus.AutoSize = true;
      this.lPlus.Location = new Point(137, 23);
      this.lPlus.Name = CryptoHelper.DecryptResourceString(5916);
      this.lPlus.Size = new Size(0, 17);
      this.lPlus.TabIndex = 0;
      this.lPlus.TextAlign = ContentAlignment.MiddleCenter;
      this.btnChooseOtherKiosk.BackColor = Color.Red;
      this.btnChooseOtherKiosk.DialogResult = DialogResult.Cancel;
      this.btnChooseOtherKiosk.FlatStyle = FlatStyle.Flat;
      this.btnChooseOtherKiosk.Font = new Font(CryptoHelper.DecryptResourceString(3544), 16f, FontStyle.Regular, GraphicsUnit.Point, (byte) 177);
      this.btnChooseOtherKiosk.Location = new Point(19, 344);
      this.btnChooseOtherKiosk.Margin = new Padding(6, 8, 6, 8);
      this.btnChooseOtherKiosk.Name = CryptoHelper.DecryptResourceString(14906);
      this.btnChooseOtherKiosk.Size = new Size(103, 42);
      this.btnChooseOtherKiosk.TabIndex = 19;
      this.btnChooseOtherKiosk.Text = CryptoHelper.DecryptResourceString(14928);
      this.btnChooseOtherKiosk.UseVisualStyleBackColor = false;
      this.btnChooseOtherKiosk.Click += new EventHandler(this.btnChooseOtherKiosk_Click);
      this.txtUserName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      this.txtUserName.BackColor = Color.White;
      this.txtUserName.BorderStyle = BorderStyle.None;
      this.txtUserName.Font = new Font(CryptoHelper.DecryptResourceString(3544), 20f);
      this.txtUserName.Location = new Point(19, 144);
      this.txtUserName.Margin = new Padding(10);
      this.txtUserName.Name = CryptoHelper.DecryptResourceString(14510);
      this.txtUserName.Size = new Size(290, 33);
      this.txtUserName.TabIndex = 20;
      this.txtUserName.UseSystemPasswordChar = true;
      this.txtUserName.TextChanged += new EventHandler(this.txtUserName_TextChanged);
      this.txtUserPassword.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      this.txtUserPassword.BackColor = Color.White;
      this.txtUserPassword.BorderStyle = BorderStyle.None;
      this.txtUserPassword.Font = new Font(CryptoHelper.DecryptResourceString(3544), 20f);
      this.txtUserPassword.Location = new Point(19, 223);
      this.txtUserPassword.Margin = new Padding(10);
      this.txtUserPassword.Name = CryptoHelper.DecryptResourceString(14640);
      this.txtUserPassword.Size = new Size(290, 33);
      this.txtUserPassword.TabIndex = 21;
      this.txtUserPassword.UseSystemPasswordChar = true;
      this.txtUserPassword.TextChanged += new EventHandler(this.txtUserPassword_TextChanged);
      this.btnOK.Anchor = AnchorStyles.Top;
      this.btnOK.BackColor = Color.Chartreuse;
      this.btnOK.Enabled = false;
      this.btnOK.FlatAppearance.BorderColor = Color.Green;
      this.btnOK.FlatAppearance.MouseOverBackColor = Color.FromArgb(0, 192, 0);
      this.btnOK.FlatStyle = FlatStyle.Flat;
      this.btnOK.Font = new Font(CryptoHelper.DecryptResourceString(3544), 15f, FontStyle.Regular, GraphicsUnit.Point, (byte) 177);
      this.btnOK.Location = new Point(193, 344);
      this.btnOK.Margin = new Padding(8);
      this.btnOK.Name = CryptoHelper.DecryptResourceString(30920);
      this.btnOK.Size = new Size(113, 42);
      this.btnOK.TabIndex = 18;
      this.btnOK.Text = CryptoHelper.DecryptResourceString(30934);
      this.btnOK.UseVisualStyleBackColor = false;
      this.btnOK.Click += new EventHandler(this.btnOK_Click);
      this.label2.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      this.label2.BackColor = Color.FromArgb(1, 112, 140);
      this.label2.Font = new Font(CryptoHelper.DecryptResourceString(3544), 15f, FontStyle.Regular, GraphicsUnit.Point, (byte) 177);
      this.label2.ForeColor = Color.White;
      this.label2.Location = new Point(90, 116);
      this.label2.Name = CryptoHelper.DecryptResourceString(32148);
      this.label2.Size = new Size(219, 24);
      this.label2.TabIndex = 22;
      this.label2.Text = CryptoHelper.DecryptResourceString(32174);
      this.label1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      this.label1.Font = new Font(CryptoHelper.DecryptResourceString(3544), 15f, FontStyle.Regular, GraphicsUnit.Point, (byte) 177);
      this.label1.ForeColor = Color.White;
      this.label1.Location = new Point(26, 195);
      this.label1.Name = CryptoHelper.DecryptResourceString(32208);
      this.label1.Size = new Size(283, 24);
      this.label1.TabIndex = 22;
      this.label1.Text = CryptoHelper.DecryptResourceString(31586);
      this.pnlLoginTogether.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      this.pnlLoginTogether.Controls.Add(this.PBoX);
      this.pnlLoginTogether.Controls.Add(this.pbUserTypeSelectedL);
      this.pnlLoginTogether.Controls.Add(this.lblLoginTypeText);
      this.pnlLoginTogether.Controls.Add(this.label2);
      this.pnlLoginTogether.Controls.Add(this.label1);
      this.pnlLoginTogether.Controls.Add(this.btnOK);
      this.pnlLoginTogether.Controls.Add(this.txtUserPassword);
      this.pnlLoginTogether.Controls.Add(this.btnChooseOtherKiosk);
      this.pnlLoginTogether.Controls.Add(this.txtUserName);
      this.pnlLoginTogether.Location = new Point(3, 23);
      this.pnlLoginTogether.Name = CryptoHelper.DecryptResourceString(32234);
      this.pnlLoginTogether.RightToLeft = RightToLeft.Yes;
      this.pnlLoginTogether.Size = new Size(323, 407);
      this.pnlLoginTogether.TabIndex = 23;
      this.pnlLoginTogether.Visible = false;
      this.PBoX.BackgroundImage = MelreNor.Properties.Resources.GetLocalLoginBitmap();
      this.PBoX.BackgroundImageLayout = ImageLayout.Zoom;
      this.PBoX.Location = new Point(26, 51);
      this.PBoX.Name = CryptoHelper.DecryptResourceString(32270);
      this.PBoX.Size = new Size(33, 36);
      this.PBoX.TabIndex = 23;
      this.PBoX.TabStop = false;
      this.PBoX.Visible = false;
      this.pbUserTypeSelectedL.BackgroundImageLayout = ImageLayout.Zoom;
      this.pbUserTypeSelectedL.Location = new Point(23, 5);
      this.pbUserTypeSelectedL.Name = CryptoHelper.DecryptResourceString(30806);
      this.pbUserTypeSelectedL.Size = new Size(83, 77);
      this.pbUserTypeSelectedL.TabIndex = 23;
      this.pbUserTypeSelectedL.TabStop = false;
      this.lblLoginTypeText.AutoSize = true;
      this.lblLoginTypeText.Font = new Font(CryptoHelper.DecryptResourceString(3544), 15f, FontStyle.Regular, GraphicsUnit.Point, (byte) 177);
      this.lblLoginTypeText.ForeColor = Color.FromArgb(224, 224, 224);
      this.lblLoginTypeText.Location = new Point(112, 33);
      this.lblLoginTypeText.Name = CryptoHelper.DecryptResourceString(14762);
      this.lblLoginTypeText.Size = new Size(154, 24);
      this.lblLoginTypeText.TabIndex = 22;
      this.lblLoginTypeText.Text = CryptoHelper.DecryptResourceString(32312);
      this.lblError.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      this.lblError.Font = new Font(CryptoHelper.DecryptResourceString(3544), 15f, FontStyle.Regular, GraphicsUnit.Point, (byte) 177);
      this.lblError.ForeColor = Color.Red;
      this.lblError.Location = new Point(8, 436);
      this.lblError.Name = CryptoHelper.DecryptResourceString(32342);
      this.lblError.Size = new Size(315, 65);
      this.lblError.TabIndex = 27;
      this.lblError.Text = CryptoHelper.DecryptResourceString(30868);
      this.lblError.Visible = false;
      this.pbLoginWait.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      this.pbLoginWait.Controls.Add(this.button13);
      this.pbLoginWait.Controls.Add(this.label8);
      this.pbLoginWait.Controls.Add(this.pbLoading);
      this.pbLoginWait.Location = new Point(6, 435);
      this.pbLoginWait.Margin = new Padding(6, 5, 6, 5);
      this.pbLoginWait.Name = CryptoHelper.DecryptResourceString(30714);
      this.pbLoginWait.Size = new Size(299, 64);
      this.pbLoginWait.TabIndex = 26;
      this.pbLoginWait.Visible = false;
      this.button13.BackgroundImageLayout = ImageLayout.Zoom;
      this.button13.Location = new Point(14, 24);
      this.button13.Name = CryptoHelper.DecryptResourceString(32362);
      this.button13.Size = new Size(31, 30);
      this.button13.TabIndex = 12;
      this.button13.UseVisualStyleBackColor = true;
      this.button13.Visible = false;
      this.label8.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      this.label8.Font = new Font(CryptoHelper.DecryptResourceString(3544), 10f, FontStyle.Regular, GraphicsUnit.Point, (byte) 177);
      this.label8.ForeColor = Color.White;
      this.label8.Location = new Point(6, 4);
      this.label8.Margin = new Padding(6, 0, 6, 0);
      this.label8.Name = CryptoHelper.DecryptResourceString(15432);
      this.label8.RightToLeft = RightToLeft.Yes;
      this.label8.Size = new Size(287, 21);
      this.label8.TabIndex = 11;
      this.label8.Text = CryptoHelper.DecryptResourceString(32382);
      this.label8.TextAlign = ContentAlignment.TopCenter;
      this.pbLoading.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      this.pbLoading.Image = MelreNor.Properties.Resources.GetBitmap13();
      this.pbLoading.Location = new Point(46, 30);
      this.pbLoading.Margin = new Padding(6, 5, 6, 5);
      this.pbLoading.Name = CryptoHelper.DecryptResourceString(32408);
      this.pbLoading.Size = new Size(216, 30);
      this.pbLoading.TabIndex = 10;
      this.pbLoading.TabStop = false;
      this.pnlLogoTogetherX.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      this.pnlLogoTogetherX.BackColor = Color.FromArgb(1, 112, 140);
      this.pnlLogoTogetherX.Controls.Add(this.btnRedarim);
      this.pnlLogoTogetherX.Controls.Add(this.btnLocalLogin);
      this.pnlLogoTogetherX.Controls.Add(this.label31);
      this.pnlLogoTogetherX.Location = new Point(0, 23);
      this.pnlLogoTogetherX.Name = CryptoHelper.DecryptResourceString(32434);
      this.pnlLogoTogetherX.Size = new Size(328, 407);
      this.pnlLogoTogetherX.TabIndex = 24;
      this.btnRedarim.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      this.btnRedarim.BackColor = Color.White;
      this.btnRedarim.BackgroundImage = MelreNor.Properties.Resources.GetBitmap11();
      this.btnRedarim.BackgroundImageLayout = ImageLayout.Zoom;
      this.btnRedarim.FlatStyle = FlatStyle.Flat;
      this.btnRedarim.Location = new Point(6, 96);
      this.btnRedarim.Name = CryptoHelper.DecryptResourceString(32472);
      this.btnRedarim.Size = new Size(319, 118);
      this.btnRedarim.TabIndex = 17;
      this.btnRedarim.UseVisualStyleBackColor = false;
      this.btnRedarim.Click += new EventHandler(this.rbUserNedarimPlus_Click);
      this.btnLocalLogin.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      this.btnLocalLogin.BackColor = Color.White;
      this.btnLocalLogin.BackgroundImage = MelreNor.Properties.Resources.GetBitmap12();
      this.btnLocalLogin.BackgroundImageLayout = ImageLayout.Zoom;
      this.btnLocalLogin.FlatStyle = FlatStyle.Flat;
      this.btnLocalLogin.Location = new Point(6, 220);
      this.btnLocalLogin.Name = CryptoHelper.DecryptResourceString(32504);
      this.btnLocalLogin.Size = new Size(319, 118);
      this.btnLocalLogin.TabIndex = 17;
      this.btnLocalLogin.TextAlign = ContentAlignment.BottomCenter;
      this.btnLocalLogin.UseVisualStyleBackColor = false;
      this.btnLocalLogin.Click += new EventHandler(this.rbLocalServerLoginMethode_Click);
      this.pnlUserDetails.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      this.pnlUserDetails.Controls.Add(this.button16);
      this.pnlUserDetails.Controls.Add(this.button3);
      this.pnlUserDetails.Controls.Add(this.button14);
      this.pnlUserDetails.Controls.Add(this.button7);
      this.pnlUserDetails.Controls.Add(this.button44);
      this.pnlUserDetails.Controls.Add(this.label5);
      this.pnlUserDetails.Controls.Add(this.label4);
      this.pnlUserDetails.Controls.Add(this.buttonCancel);
      this.pnlUserDetails.Controls.Add(this.btnBuy);
      this.pnlUserDetails.Controls.Add(this.label7);
      this.pnlUserDetails.Controls.Add(this.pnlChooseSpecialUser);
      this.pnlUserDetails.Location = new Point(0, 23);
      this.pnlUserDetails.Margin = new Padding(5, 4, 5, 4);
      this.pnlUserDetails.Name = CryptoHelper.DecryptResourceString(15184);
      this.pnlUserDetails.RightToLeft = RightToLeft.Yes;
      this.pnlUserDetails.Size = new Size(328, 407);
      this.pnlUserDetails.TabIndex = 26;
      this.pnlUserDetails.Visible = false;
      this.pnlChooseSpecialUser.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      this.pnlChooseSpecialUser.Controls.Add(this.cmbProfiles);
      this.pnlChooseSpecialUser.Controls.Add(this.lblProfileCost);
      this.pnlChooseSpecialUser.Controls.Add(this.label6);
      this.pnlChooseSpecialUser.Controls.Add(this.btnCacnelBuy);
      this.pnlChooseSpecialUser.Controls.Add(this.btnActivateProfile);
      this.pnlChooseSpecialUser.Location = new Point(5, 96);
      this.pnlChooseSpecialUser.Margin = new Padding(5, 4, 5, 4);
      this.pnlChooseSpecialUser.Name = CryptoHelper.DecryptResourceString(32542);
      this.pnlChooseSpecialUser.RightToLeft = RightToLeft.Yes;
      this.pnlChooseSpecialUser.Size = new Size(321, 307);
      this.pnlChooseSpecialUser.TabIndex = 27;
      this.pnlChooseSpecialUser.Visible = false;
      this.cmbProfiles.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      this.cmbProfiles.DropDownStyle = ComboBoxStyle.DropDownList;
      this.cmbProfiles.FormattingEnabled = true;
      this.cmbProfiles.Location = new Point(16, 56);
      this.cmbProfiles.Name = CryptoHelper.DecryptResourceString(15406);
      this.cmbProfiles.Size = new Size(279, 24);
      this.cmbProfiles.TabIndex = 18;
      this.cmbProfiles.SelectedIndexChanged += new EventHandler(this.cmbProfiles_SelectedIndexChanged);
      this.lblProfileCost.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      this.lblProfileCost.Font = new Font(CryptoHelper.DecryptResourceString(3544), 16f, FontStyle.Regular, GraphicsUnit.Point, (byte) 177);
      this.lblProfileCost.ForeColor = Color.White;
      this.lblProfileCost.Location = new Point(22, 87);
      this.lblProfileCost.Margin = new Padding(5, 0, 5, 0);
      this.lblProfileCost.Name = CryptoHelper.DecryptResourceString(15998);
      this.lblProfileCost.Size = new Size(274, 108);
      this.lblProfileCost.TabIndex = 7;
      this.lblProfileCost.Text = CryptoHelper.DecryptResourceString(32570);
      this.label6.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      this.label6.Font = new Font(CryptoHelper.DecryptResourceString(3544), 16f, FontStyle.Regular, GraphicsUnit.Point, (byte) 177);
      this.label6.ForeColor = Color.White;
      this.label6.Location = new Point(18, 16);
      this.label6.Margin = new Padding(5, 0, 5, 0);
      this.label6.Name = CryptoHelper.DecryptResourceString(15374);
      this.label6.Size = new Size(274, 28);
      this.label6.TabIndex = 7;
      this.label6.Text = CryptoHelper.DecryptResourceString(32588);
      this.label6.TextAlign = ContentAlignment.MiddleCenter;
      this.btnCacnelBuy.BackColor = Color.Red;
      this.btnCacnelBuy.DialogResult = DialogResult.Cancel;
      this.btnCacnelBuy.FlatAppearance.BorderSize = 0;
      this.btnCacnelBuy.FlatStyle = FlatStyle.Flat;
      this.btnCacnelBuy.Font = new Font(CryptoHelper.DecryptResourceString(3544), 16f, FontStyle.Regular, GraphicsUnit.Point, (byte) 177);
      this.btnCacnelBuy.Location = new Point(41, 257);
      this.btnCacnelBuy.Margin = new Padding(5, 4, 5, 4);
      this.btnCacnelBuy.Name = CryptoHelper.DecryptResourceString(32612);
      this.btnCacnelBuy.Size = new Size(97, 40);
      this.btnCacnelBuy.TabIndex = 4;
      this.btnCacnelBuy.Text = CryptoHelper.DecryptResourceString(32640);
      this.btnCacnelBuy.UseVisualStyleBackColor = false;
      this.btnCacnelBuy.Click += new EventHandler(this.btnCacnelBuy_Click);
      this.btnActivateProfile.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      this.btnActivateProfile.BackColor = Color.Chartreuse;
      this.btnActivateProfile.FlatAppearance.BorderSize = 0;
      this.btnActivateProfile.FlatStyle = FlatStyle.Flat;
      this.btnActivateProfile.Font = new Font(CryptoHelper.DecryptResourceString(3544), 16f, FontStyle.Regular, GraphicsUnit.Point, (byte) 177);
      this.btnActivateProfile.Location = new Point(157, 257);
      this.btnActivateProfile.Margin = new Padding(5, 4, 5, 4);
      this.btnActivateProfile.Name = CryptoHelper.DecryptResourceString(32652);
      this.btnActivateProfile.Size = new Size(107, 40);
      this.btnActivateProfile.TabIndex = 3;
      this.btnActivateProfile.Text = CryptoHelper.DecryptResourceString(32668);
      this.btnActivateProfile.UseVisualStyleBackColor = false;
      this.btnActivateProfile.Click += new EventHandler(this.btnActivateProfile_Click);
      this.button16.Location = new Point(46, 229);
      this.button16.Name = CryptoHelper.DecryptResourceString(32680);
      this.button16.Size = new Size(107, 36);
      this.button16.TabIndex = 31;
      this.button16.Text = CryptoHelper.DecryptResourceString(32720);
      this.button16.UseVisualStyleBackColor = true;
      this.button16.Visible = false;
      this.button16.Click += new EventHandler(this.button16_Click);
      this.button3.Location = new Point(46, 267);
      this.button3.Name = CryptoHelper.DecryptResourceString(32742);
      this.button3.Size = new Size(107, 36);
      this.button3.TabIndex = 30;
      this.button3.Text = CryptoHelper.DecryptResourceString(32784);
      this.button3.UseVisualStyleBackColor = true;
      this.button3.Visible = false;
      this.button3.Click += new EventHandler(this.button3_Click);
      this.button14.Location = new Point(49, 254);
      this.button14.Name = CryptoHelper.DecryptResourceString(3894);
      this.button14.Size = new Size(107, 36);
      this.button14.TabIndex = 29;
      this.button14.Text = CryptoHelper.DecryptResourceString(13780);
      this.button14.UseVisualStyleBackColor = true;
      this.button14.Visible = false;
      this.button7.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      this.button7.Location = new Point(191, 309);
      this.button7.Name = CryptoHelper.DecryptResourceString(32808);
      this.button7.Size = new Size(85, 29);
      this.button7.TabIndex = 28;
      this.button7.Text = CryptoHelper.DecryptResourceString(32840);
      this.button7.UseVisualStyleBackColor = true;
      this.button7.Visible = false;
      this.button7.Click += new EventHandler(this.button7_Click);
      this.button44.Location = new Point(46, 303);
      this.button44.Name = CryptoHelper.DecryptResourceString(32862);
      this.button44.Size = new Size(107, 36);
      this.button44.TabIndex = 8;
      this.button44.Text = CryptoHelper.DecryptResourceString(32886);
      this.button44.UseVisualStyleBackColor = true;
      this.button44.Visible = false;
      this.button44.Click += new EventHandler(this.button44_Click);
      this.label5.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      this.label5.Font = new Font(CryptoHelper.DecryptResourceString(3544), 16f, FontStyle.Regular, GraphicsUnit.Point, (byte) 177);
      this.label5.ForeColor = Color.White;
      this.label5.Location = new Point(25, 106);
      this.label5.Margin = new Padding(5, 0, 5, 0);
      this.label5.Name = CryptoHelper.DecryptResourceString(32906);
      this.label5.Size = new Size(281, 188);
      this.label5.TabIndex = 7;
      this.label5.Text = CryptoHelper.DecryptResourceString(32570);
      this.label4.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      this.label4.Font = new Font(CryptoHelper.DecryptResourceString(3544), 16f, FontStyle.Regular, GraphicsUnit.Point, (byte) 177);
      this.label4.ForeColor = Color.White;
      this.label4.Location = new Point(25, 62);
      this.label4.Margin = new Padding(5, 0, 5, 0);
      this.label4.Name = CryptoHelper.DecryptResourceString(30948);
      this.label4.Size = new Size(281, 52);
      this.label4.TabIndex = 7;
      this.label4.Text = CryptoHelper.DecryptResourceString(30974);
      this.buttonCancel.BackColor = Color.Red;
      this.buttonCancel.DialogResult = DialogResult.Cancel;
      this.buttonCancel.FlatAppearance.BorderSize = 0;
      this.buttonCancel.FlatStyle = FlatStyle.Flat;
      this.buttonCancel.Font = new Font(CryptoHelper.DecryptResourceString(3544), 16f, FontStyle.Regular, GraphicsUnit.Point, (byte) 177);
      this.buttonCancel.Location = new Point(46, 350);
      this.buttonCancel.Margin = new Padding(5, 4, 5, 4);
      this.buttonCancel.Name = CryptoHelper.DecryptResourceString(30990);
      this.buttonCancel.Size = new Size(97, 40);
      this.buttonCancel.TabIndex = 4;
      this.buttonCancel.Text = CryptoHelper.DecryptResourceString(14928);
      this.buttonCancel.UseVisualStyleBackColor = false;
      this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
      this.btnBuy.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      this.btnBuy.BackColor = Color.Chartreuse;
      this.btnBuy.FlatAppearance.BorderSize = 0;
      this.btnBuy.FlatStyle = FlatStyle.Flat;
      this.btnBuy.Font = new Font(CryptoHelper.DecryptResourceString(3544), 16f, FontStyle.Regular, GraphicsUnit.Point, (byte) 177);
      this.btnBuy.Location = new Point(163, 350);
      this.btnBuy.Margin = new Padding(5, 4, 5, 4);
      this.btnBuy.Name = CryptoHelper.DecryptResourceString(31028);
      this.btnBuy.Size = new Size(107, 40);
      this.btnBuy.TabIndex = 3;
      this.btnBuy.Text = CryptoHelper.DecryptResourceString(32926);
      this.btnBuy.UseVisualStyleBackColor = false;
      this.btnBuy.Click += new EventHandler(this.btnBuy_Click);
      this.label7.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      this.label7.Font = new Font(CryptoHelper.DecryptResourceString(3544), 15f, FontStyle.Regular, GraphicsUnit.Point, (byte) 177);
      this.label7.ForeColor = Color.White;
      this.label7.Location = new Point(29, 19);
      this.label7.Margin = new Padding(5, 0, 5, 0);
      this.label7.Name = CryptoHelper.DecryptResourceString(31062);
      this.label7.Size = new Size(283, 36);
      this.label7.TabIndex = 0;
      this.label7.Text = CryptoHelper.DecryptResourceString(21180);
      this.label7.TextAlign = ContentAlignment.MiddleLeft;
      this.timer2.Tick += new EventHandler(this.timer2_Tick);
      this.timer1.Interval = 60000;
      this.timer1.Tick += new EventHandler(this.timer1_Tick);
      this.AutoScaleDimensions = new SizeF(7f, 16f);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.BackColor = Color.FromArgb(1, 112, 140);
      this.Controls.Add(this.pbLoginWait);
      this.Controls.Add(this.lPlus);
      this.Controls.Add(this.lblError);
      this.Controls.Add(this.pnlUserDetails);
      this.Controls.Add(this.pnlLoginTogether);
      this.Controls.Add(this.pnlLogoTogetherX);
      this.DoubleBuffered = true;
      this.Font = new Font(CryptoHelper.DecryptResourceString(3544), 10f, FontStyle.Regular, GraphicsUnit.Point, (byte) 177);
      this.Margin = new Padding(3, 4, 3, 4);
      this.Name = CryptoHelper.DecryptResourceString(32938);
      this.Size = new Size(329, 515);
      this.pnlLoginTogether.ResumeLayout(false);
      this.pnlLoginTogether.PerformLayout();
      ((ISupportInitialize) this.PBoX).EndInit();
      ((ISupportInitialize) this.pbUserTypeSelectedL).EndInit();
      this.pbLoginWait.ResumeLayout(false);
      ((ISupportInitialize) this.pbLoading).EndInit();
      this.pnlLogoTogetherX.ResumeLayout(false);
      this.pnlUserDetails.ResumeLayout(false);
      this.pnlChooseSpecialUser.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    /// <summary>
    /// Signature of the UserLoginSeccess event; userDetails is the logged-in user passed on by the
    /// control.
    /// </summary>
    public delegate void LoginSuccess(object sender, UserDetails userDetails);
  }
}

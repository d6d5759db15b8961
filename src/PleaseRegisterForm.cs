/*
 * Shows a trial-reminder dialog that speaks its own text and offers three exits: buy online, ask
 * the GUI class for a registration email, or continue. The constructor builds the controls, puts
 * the current product name in place of the old one, and fills the trial label from the registry
 * day count. It then reads the dialog aloud. Each exit button disposes the form, and closing the
 * form stops any speech still playing.
 */
namespace OutlookOutloud
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using Microsoft.Office.Interop.Outlook;



	public class PleaseRegisterForm : System.Windows.Forms.Form {
		private System.Windows.Forms.Button playButton;
		private System.Windows.Forms.Button stopButton;
		private System.Windows.Forms.Label RegisterLabel;
		private System.Windows.Forms.Button SendEmailButton;
		private readonly OutlookOutloud.GuiClass guiClass = null;
		private System.Windows.Forms.Label Step1Label;
		private System.Windows.Forms.Label Step2Label;
		private System.Windows.Forms.Button RegisterNowButton;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Label trialLabel;
		private readonly OutlookOutloud.Speech.DorranorSpeech voice;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Both arguments go into readonly fields for the handlers. The voice is used before the
		/// constructor returns, because the constructor speaks the dialog.
		/// </summary>
		public PleaseRegisterForm(OutlookOutloud.Speech.DorranorSpeech aVoice, OutlookOutloud.GuiClass aGuiClass) {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// These lines replace the designer captions, so the "&Play" and "&Stop" texts set in
			// InitializeComponent never reach the user.
			this.playButton.Text = Strings.PLAY_BUTTON;
			this.stopButton.Text = Strings.STOP_BUTTON;

			this.guiClass = aGuiClass;
			this.voice = aVoice;

			// Only the title and RegisterLabel get the name swap; the Step labels keep their
			// designer wording.
			this.Text = this.Text.Replace(Strings.APP_OLD_NAME, Strings.APP_NAME);
			this.RegisterLabel.Text = this.RegisterLabel.Text.Replace(Strings.APP_OLD_NAME, Strings.APP_NAME);

			// Must run before readAloudDialog, which speaks trialLabel's text.
			this.setTrialLabel();

			this.readAloudDialog();
		}


		/// <summary>
		/// Chooses the trial text from the remaining day count. Above 1 gives "in N days": 5 gives
		/// FREE_TRAIL_EXPIRE + "in 5 days" + RECOMMEND_REGISTER_BEFORE. 1 gives "tomorrow" and 0
		/// gives "today". A negative count gives FREE_TRIAL_EXPIRED only while
		/// hasRegistrationExpired is false; otherwise the FREE_TRIAL_EXPIRED_FULL default stays.
		/// The pieces are joined with no added spaces.
		/// </summary>
		private void setTrialLabel() {

			int days2Unregistered = RegistryAccess.getDays2Unregistered();
			string labelText = Strings.FREE_TRIAL_EXPIRED_FULL;
			if (days2Unregistered > 1) {
				labelText = (Strings.FREE_TRAIL_EXPIRE
					+ "in " + days2Unregistered + " days"
					+ Strings.RECOMMEND_REGISTER_BEFORE);
			} else if (days2Unregistered == 1) {
				labelText = (Strings.FREE_TRAIL_EXPIRE
					+ "tomorrow" + Strings.RECOMMEND_REGISTER_BEFORE);
			} else if (days2Unregistered == 0) {
				labelText = (Strings.FREE_TRAIL_EXPIRE
					+ "today" + Strings.RECOMMEND_REGISTER_BEFORE);
			} else if (days2Unregistered < 0 && !RegistryAccess.hasRegistrationExpired()) {
				labelText = (Strings.FREE_TRIAL_EXPIRED);
			}
			this.trialLabel.Text = labelText;
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.playButton = new System.Windows.Forms.Button();
			this.stopButton = new System.Windows.Forms.Button();
			this.RegisterLabel = new System.Windows.Forms.Label();
			this.RegisterNowButton = new System.Windows.Forms.Button();
			this.SendEmailButton = new System.Windows.Forms.Button();
			this.Step2Label = new System.Windows.Forms.Label();
			this.Step1Label = new System.Windows.Forms.Label();
			this.cancelButton = new System.Windows.Forms.Button();
			this.trialLabel = new System.Windows.Forms.Label();

			this.SuspendLayout();

			// 
			// playButton
			// 
			this.playButton.Location = new System.Drawing.Point(16, 16);
			this.playButton.Name = "playButton";
			this.playButton.Size = new System.Drawing.Size(64, 24);
			this.playButton.TabIndex = 2;
			this.playButton.Text = "&Play";
			this.playButton.Click += new System.EventHandler(this.playButton_Click);
			// 
			// stopButton
			// 
			this.stopButton.Location = new System.Drawing.Point(80, 16);
			this.stopButton.Name = "stopButton";
			this.stopButton.Size = new System.Drawing.Size(64, 24);
			this.stopButton.TabIndex = 3;
			this.stopButton.Text = "&Stop";
			this.stopButton.Click += new System.EventHandler(this.stopButton_Click);

			// 
			// RegisterLabel
			// 
			this.RegisterLabel.Location = new System.Drawing.Point(16, 56);
			this.RegisterLabel.Name = "RegisterLabel";
			this.RegisterLabel.Size = new System.Drawing.Size(408, 32);
			this.RegisterLabel.TabIndex = 5;
			this.RegisterLabel.Text = "We hope that Talravo LoudMail is making it easier and more enjoyable for you to read your mail.";

			// 
			// RegisterNowButton
			// 
			this.RegisterNowButton.Location = new System.Drawing.Point(136, 256);
			this.RegisterNowButton.Name = "RegisterNowButton";
			this.RegisterNowButton.Size = new System.Drawing.Size(144, 24);
			this.RegisterNowButton.TabIndex = 0;
			this.RegisterNowButton.Text = "&Register Now!";
			this.RegisterNowButton.Click += new System.EventHandler(this.RegisterMeNowButton_Click);
			// 
			// SendEmailButton
			// 
			this.SendEmailButton.Location = new System.Drawing.Point(136, 216);
			this.SendEmailButton.Name = "SendEmailButton";
			this.SendEmailButton.Size = new System.Drawing.Size(146, 24);
			this.SendEmailButton.TabIndex = 4;
			this.SendEmailButton.Text = "&Send Email";
			this.SendEmailButton.Click += new System.EventHandler(this.SendEmailButton_Click);

			// 
			// Step2Label
			// 
			this.Step2Label.Location = new System.Drawing.Point(16, 176);
			this.Step2Label.Name = "Step2Label";
			this.Step2Label.Size = new System.Drawing.Size(400, 32);
			this.Step2Label.TabIndex = 7;
			this.Step2Label.Text = "If you are not online now, or would like to receive an email with more information about registering, then click the \"Send Email\" button or hit Alt-S";

			// 
			// Step1Label
			// 
			this.Step1Label.Location = new System.Drawing.Point(16, 128);
			this.Step1Label.Name = "Step1Label";
			this.Step1Label.Size = new System.Drawing.Size(408, 48);
			this.Step1Label.TabIndex = 6;
			this.Step1Label.Text = "It is easy to register Talravo Loudmail and you can do it now online using our secure credit card service or your PayPal account.  To do this now click the \"Register Now!\" button or hit the enter key.";

			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(312, 256);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(104, 24);
			this.cancelButton.TabIndex = 1;
			this.cancelButton.Text = "&Continue";
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);

			this.trialLabel.Location = new System.Drawing.Point(16, 88);
			this.trialLabel.Name = "trialLabel";
			this.trialLabel.Size = new System.Drawing.Size(408, 40);
			this.trialLabel.TabIndex = 8;
			this.trialLabel.Text = "As your free trial of is going to expire xxx, we recommend you register now so that you can use LoudMail to guide you through the process. ";

			this.AcceptButton = this.RegisterNowButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(428, 294);
			this.Controls.Add(this.trialLabel);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.Step2Label);
			this.Controls.Add(this.Step1Label);
			this.Controls.Add(this.SendEmailButton);
			this.Controls.Add(this.RegisterNowButton);
			this.Controls.Add(this.RegisterLabel);
			this.Controls.Add(this.stopButton);
			this.Controls.Add(this.playButton);
			this.Name = "PleaseRegisterForm";
			this.Text = "Please register Talravo LoudMail";
			this.Closed += new System.EventHandler(this.PleaseRegisterForm_Closed);

			this.ResumeLayout(false);
		}
		#endregion


		private void playButton_Click(object sender, System.EventArgs e)
		{
			this.readAloudDialog();
		}

		private void stopButton_Click(object sender, System.EventArgs e)
		{
			this.voice.stop();
		}

		/// <summary>
		/// Joins the form text and the four labels in reading order. The replace is case-sensitive
		/// and works on substrings, so every word containing "read" is respelled, but only in the
		/// spoken string, not in the labels.
		/// </summary>
		private void readAloudDialog() {
			string str;

			str = OutlookOutloud.FormTools.makePlayStringForm(this);
			str +=  OutlookOutloud.FormTools.makePlayStringLabel(this.RegisterLabel);
			str +=  OutlookOutloud.FormTools.makePlayStringLabel(this.trialLabel);
			str +=  OutlookOutloud.FormTools.makePlayStringLabel(this.Step1Label);
			str +=  OutlookOutloud.FormTools.makePlayStringLabel(this.Step2Label);
			str = str.Replace("read", "reed");

			this.voice.speakNoRegisterString(str, this);
		}


		/// <summary>
		/// Removes the first ampersand that is not part of "&amp;&amp;", then turns each
		/// "&amp;&amp;" into "&amp;". Trace "Save &amp;&amp; &amp;Print": the &amp; at 5 starts
		/// "&amp;&amp;", so the search jumps to 7. It then finds a single &amp; at 8, removes it
		/// and returns "Save &amp; Print".
		/// </summary>
		private string removeHotkey(string aString) {
			int lastIdx = 0;
			while (lastIdx >= 0 && lastIdx < aString.Length) { 
				lastIdx = aString.IndexOf("&", lastIdx);
				if (lastIdx >= 0) {
					int doubleHotkeyIdx = aString.IndexOf("&&", lastIdx);
					if (doubleHotkeyIdx != lastIdx) {
						// not a double Ampersand, we can remove the mark
						string str = aString.Remove(lastIdx, 1);
						return str.Replace("&&", "&");
					} else {
						// move reference over this double '&&'
						lastIdx += 2;
					}
				}
			}
			return aString.Replace("&&", "&");
		}

		/// <summary>
		/// The GUI class sends the email request first; then the form is disposed, as the other two
		/// exit buttons also do.
		/// </summary>
		private void SendEmailButton_Click(object sender, System.EventArgs e)
		{
			this.guiClass.SendRegistrationEmail();
			this.Dispose();
		}

		private void RegisterMeNowButton_Click(object sender, System.EventArgs e)
		{
			// open a web page to the right place to buy 
			System.Diagnostics.Process.Start("IExplore.exe", Strings.WEBSITE_URL_BUY);

			this.Dispose();
		}

		private void cancelButton_Click(object sender, System.EventArgs e)
		{
			this.Dispose();
		}

		/// <summary>
		/// Stops speech so reading does not go on after the reminder goes away.
		/// </summary>
		private void PleaseRegisterForm_Closed(object sender, System.EventArgs e) {
			this.voice.stop();
		}
	}
}

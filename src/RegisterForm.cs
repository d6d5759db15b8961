/*
 * Shows the registration dialog, which can read its text aloud and offers three exits: buy online,
 * ask the GUI class for a registration email, or cancel. The constructor lays out the controls and
 * puts the current product name in the title and first label. Depending on the flag it receives,
 * it then either speaks the dialog or stops current speech. Each exit button disposes the form,
 * and closing it stops speech.
 */
namespace OutlookOutloud
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using Microsoft.Office.Interop.Outlook;



	public class RegisterForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button playButton;
		private System.Windows.Forms.Button stopButton;
		private System.Windows.Forms.Label RegisterLabel;
		private System.Windows.Forms.Button SendEmailButton;
		private readonly OutlookOutloud.GuiClass guiClass = null;
		private System.Windows.Forms.Label Step2Label;
		private System.Windows.Forms.Button RegisterNowButton;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Label Step1Label;
		private readonly OutlookOutloud.Speech.DorranorSpeech voice;
		
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

       /// <summary>
       /// When anOnNewStatus is true the dialog is spoken at once. When it is false, voice.stop()
       /// silences whatever the speech object was saying, and Play can still start reading later.
       /// </summary>
       public RegisterForm(bool anOnNewStatus, OutlookOutloud.Speech.DorranorSpeech aVoice, OutlookOutloud.GuiClass aGuiClass)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.playButton.Text = Strings.PLAY_BUTTON;
			this.stopButton.Text = Strings.STOP_BUTTON;

			this.guiClass = aGuiClass;
			this.voice = aVoice;

			this.Text = this.Text.Replace(Strings.APP_OLD_NAME, Strings.APP_NAME);
			this.RegisterLabel.Text = this.RegisterLabel.Text.Replace(Strings.APP_OLD_NAME, Strings.APP_NAME);

			if (anOnNewStatus) {
				this.readAloudDialog();
			} else {
				this.voice.stop();
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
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
		private void InitializeComponent()
		{
			this.playButton = new System.Windows.Forms.Button();
			this.stopButton = new System.Windows.Forms.Button();
			this.RegisterLabel = new System.Windows.Forms.Label();
			this.RegisterNowButton = new System.Windows.Forms.Button();
			this.SendEmailButton = new System.Windows.Forms.Button();
			this.Step2Label = new System.Windows.Forms.Label();
			this.cancelButton = new System.Windows.Forms.Button();
			this.Step1Label = new System.Windows.Forms.Label();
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
			this.RegisterLabel.Size = new System.Drawing.Size(408, 16);
			this.RegisterLabel.TabIndex = 5;
			this.RegisterLabel.Text = "Registering LoudMail is easy.";
			// 
			// RegisterNowButton
			// 
			this.RegisterNowButton.Location = new System.Drawing.Point(136, 232);
			this.RegisterNowButton.Name = "RegisterNowButton";
			this.RegisterNowButton.Size = new System.Drawing.Size(144, 24);
			this.RegisterNowButton.TabIndex = 0;
			this.RegisterNowButton.Text = "&Register Now!";
			this.RegisterNowButton.Click += new System.EventHandler(this.RegisterMeNowButton_Click);
			// 
			// SendEmailButton
			// 
			this.SendEmailButton.Location = new System.Drawing.Point(136, 192);
			this.SendEmailButton.Name = "SendEmailButton";
			this.SendEmailButton.Size = new System.Drawing.Size(146, 24);
			this.SendEmailButton.TabIndex = 4;
			this.SendEmailButton.Text = "&Send Email";
			this.SendEmailButton.Click += new System.EventHandler(this.SendEmailButton_Click);
			// 
			// Step2Label
			// 
			this.Step2Label.Location = new System.Drawing.Point(16, 144);
			this.Step2Label.Name = "Step2Label";
			this.Step2Label.Size = new System.Drawing.Size(400, 32);
			this.Step2Label.TabIndex = 7;
			this.Step2Label.Text = "If you are not online now, or would like to receive an email with more information about registering, then click the \"Send Email\" button or hit Alt-S";
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(312, 232);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(104, 24);
			this.cancelButton.TabIndex = 1;
			this.cancelButton.Text = "&Cancel";
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			// 
			// Step1Label
			// 
			this.Step1Label.Location = new System.Drawing.Point(16, 80);
			this.Step1Label.Name = "Step1Label";
			this.Step1Label.Size = new System.Drawing.Size(408, 48);
			this.Step1Label.TabIndex = 6;
			this.Step1Label.Text = "It is easy to register Loudmail and you can do it now online using our secure credit card service or your PayPal account.  To do this now click the \"Register Now!\" button or hit the enter key.";
			// 
			// RegisterForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(428, 278);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.Step2Label);
			this.Controls.Add(this.Step1Label);
			this.Controls.Add(this.SendEmailButton);
			this.Controls.Add(this.RegisterNowButton);
			this.Controls.Add(this.RegisterLabel);
			this.Controls.Add(this.stopButton);
			this.Controls.Add(this.playButton);
			this.Name = "RegisterForm";
			this.Text = "Register Speak2Me ";
			this.Closed += new System.EventHandler(this.RegisterForm_Closed);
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
		/// Builds the same spoken text as the reminder form, without the trial label. Here only the
		/// capitalized "Read" becomes "Reed"; the replace is case-sensitive, so a lowercase "read"
		/// passes through unchanged.
		/// </summary>
		private void readAloudDialog() {
			string str;

			str = OutlookOutloud.FormTools.makePlayStringForm(this);
			str +=  OutlookOutloud.FormTools.makePlayStringLabel(this.RegisterLabel);
			str +=  OutlookOutloud.FormTools.makePlayStringLabel(this.Step1Label);
			str +=  OutlookOutloud.FormTools.makePlayStringLabel(this.Step2Label);
			str = str.Replace("Read", "Reed");

			this.voice.speakNoRegisterString(str, this);
		}


		/// <summary>
		/// Removes the first lone ampersand and then turns every "&amp;&amp;" into "&amp;". A
		/// string with no lone mark, such as "A&amp;&amp;B", becomes "A&amp;B", and a single
		/// trailing &amp; is dropped.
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

		private void SendEmailButton_Click(object sender, System.EventArgs e)
		{
			this.guiClass.SendRegistrationEmail();
			this.Dispose();
		}

		/// <summary>
		/// Starts the browser with the purchase URL and disposes the form without waiting for that
		/// process.
		/// </summary>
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
		/// Stops speech so reading ends with the dialog.
		/// </summary>
		private void RegisterForm_Closed(object sender, System.EventArgs e) {
			this.voice.stop();
		}
	}
}

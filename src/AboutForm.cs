namespace OutlookOutloud
{
	using System;
	using System.Windows.Forms;


	/// <summary>
	/// Shows the product name and version, the copyright and where to find more information.
	/// </summary>
	public class AboutForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button playButton;
		private System.Windows.Forms.Button stopButton;
		private System.Windows.Forms.Label nameLabel;
		private System.Windows.Forms.Label copyrightLabel;
		private System.Windows.Forms.Label moreInfoLabel;
		/// <summary>
		/// It is both AcceptButton and CancelButton, so Enter and Escape both close the dialog with
		/// DialogResult.OK.
		/// </summary>
		private System.Windows.Forms.Button okButton;
		private readonly OutlookOutloud.Speech.DorranorSpeech voice;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public AboutForm(bool anOnNewStatus, OutlookOutloud.Speech.DorranorSpeech aVoice)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// These overwrite the captions set in InitializeComponent, so at run time the texts
			// come from Strings.
			this.playButton.Text = Strings.PLAY_BUTTON;
			this.stopButton.Text = Strings.STOP_BUTTON;
			this.nameLabel.Text = Strings.APP_NAME + " " + Strings.VERSION_STRING;
			this.copyrightLabel.Text = Strings.COPYRIGHT;
			this.moreInfoLabel.Text = Strings.FOR_MORE_INFO + Strings.WEBSITE_URL + Strings.OR_EMAIL + Strings.EMAIL_ADDRESS;

			// Must be set before the branch below, which speaks or stops through it.
			this.voice = aVoice;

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
			this.nameLabel = new System.Windows.Forms.Label();
			this.copyrightLabel = new System.Windows.Forms.Label();
			this.moreInfoLabel = new System.Windows.Forms.Label();
			this.okButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// playButton
			// 
			this.playButton.Location = new System.Drawing.Point(16, 16);
			this.playButton.Name = "playButton";
			this.playButton.Size = new System.Drawing.Size(64, 24);
			this.playButton.TabIndex = 1;
			this.playButton.Text = "&Play";
			this.playButton.Click += new System.EventHandler(this.playButton_Click);
			// 
			// stopButton
			// 
			this.stopButton.Location = new System.Drawing.Point(80, 16);
			this.stopButton.Name = "stopButton";
			this.stopButton.Size = new System.Drawing.Size(64, 24);
			this.stopButton.TabIndex = 2;
			this.stopButton.Text = "&Stop";
			this.stopButton.Click += new System.EventHandler(this.stopButton_Click);
			// 
			// nameLabel
			// 
			this.nameLabel.Location = new System.Drawing.Point(16, 56);
			this.nameLabel.Name = "nameLabel";
			this.nameLabel.Size = new System.Drawing.Size(400, 16);
			this.nameLabel.TabIndex = 3;
			// 
			// copyrightLabel
			// 
			this.copyrightLabel.Location = new System.Drawing.Point(16, 80);
			this.copyrightLabel.Name = "copyrightLabel";
			this.copyrightLabel.Size = new System.Drawing.Size(400, 16);
			this.copyrightLabel.TabIndex = 4;
			// 
			// moreInfoLabel
			// 
			this.moreInfoLabel.Location = new System.Drawing.Point(16, 104);
			this.moreInfoLabel.Name = "moreInfoLabel";
			this.moreInfoLabel.Size = new System.Drawing.Size(400, 32);
			this.moreInfoLabel.TabIndex = 5;
			// 
			// okButton
			// 
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Location = new System.Drawing.Point(312, 152);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(104, 24);
			this.okButton.TabIndex = 0;
			this.okButton.Text = "&OK";
			// 
			// AboutForm
			// 
			this.AcceptButton = this.okButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.okButton;
			this.ClientSize = new System.Drawing.Size(428, 192);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.moreInfoLabel);
			this.Controls.Add(this.copyrightLabel);
			this.Controls.Add(this.nameLabel);
			this.Controls.Add(this.stopButton);
			this.Controls.Add(this.playButton);
			this.Name = "AboutForm";
			this.Text = "About LoudMail";
			this.Closed += new System.EventHandler(this.AboutForm_Closed);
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

		private void readAloudDialog() {
			string str;

			// The title is read first, then the labels top to bottom and the OK button.
			str = OutlookOutloud.FormTools.makePlayStringForm(this);
			str += OutlookOutloud.FormTools.makePlayStringLabel(this.nameLabel);
			str += OutlookOutloud.FormTools.makePlayStringLabel(this.copyrightLabel);
			str += OutlookOutloud.FormTools.makePlayStringLabel(this.moreInfoLabel);
			str += OutlookOutloud.FormTools.makePlayStringButton(this.okButton);

			this.voice.speakNoRegisterString(str, this);
		}

		private void AboutForm_Closed(object sender, System.EventArgs e) {
			this.voice.stop();
		}
	}
}

namespace OutlookOutloud
{
	using System;
	using System.Windows.Forms;


	/// <summary>
	/// Sets whether a mail is read when it is selected or opened, and whether the sender or
	/// recipients, subject and attachments are read before the body. OK keeps the ticks; Cancel or
	/// closing the window gives back the values the dialog was opened with.
	/// </summary>
	public class OptionsForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button playButton;
		private System.Windows.Forms.Button stopButton;
		private System.Windows.Forms.CheckBox onNewCheckBox;
		private System.Windows.Forms.CheckBox extraInfoCheckBox;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;
		private readonly OutlookOutloud.Speech.DorranorSpeech voice;
		private readonly bool onNewStatus;
		private readonly bool extraInfo;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public OptionsForm(bool anOnNewStatus, bool anExtraInfo, OutlookOutloud.Speech.DorranorSpeech aVoice)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.playButton.Text = Strings.PLAY_BUTTON;
			this.stopButton.Text = Strings.STOP_BUTTON;

			this.voice = aVoice;
			this.onNewStatus = anOnNewStatus;
			this.extraInfo = anExtraInfo;
			this.onNewCheckBox.Checked = anOnNewStatus;
			this.extraInfoCheckBox.Checked = anExtraInfo;

			if (anOnNewStatus) {
				this.readAloudDialog();
			} else {
				this.voice.stop();
			}
		}

		/// <summary>
		/// Read a mail when it is selected or opened.
		/// </summary>
		public bool OnNewStatus
		{
			get { return this.DialogResult == DialogResult.OK ? this.onNewCheckBox.Checked : this.onNewStatus; }
		}

		/// <summary>
		/// Read the sender or recipients, subject and attachments before the body.
		/// </summary>
		public bool ExtraInfo
		{
			get { return this.DialogResult == DialogResult.OK ? this.extraInfoCheckBox.Checked : this.extraInfo; }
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
			this.onNewCheckBox = new System.Windows.Forms.CheckBox();
			this.extraInfoCheckBox = new System.Windows.Forms.CheckBox();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// playButton
			// 
			this.playButton.Location = new System.Drawing.Point(16, 16);
			this.playButton.Name = "playButton";
			this.playButton.Size = new System.Drawing.Size(64, 24);
			this.playButton.TabIndex = 4;
			this.playButton.Text = "&Play";
			this.playButton.Click += new System.EventHandler(this.playButton_Click);
			// 
			// stopButton
			// 
			this.stopButton.Location = new System.Drawing.Point(80, 16);
			this.stopButton.Name = "stopButton";
			this.stopButton.Size = new System.Drawing.Size(64, 24);
			this.stopButton.TabIndex = 5;
			this.stopButton.Text = "&Stop";
			this.stopButton.Click += new System.EventHandler(this.stopButton_Click);
			// 
			// onNewCheckBox
			// 
			this.onNewCheckBox.Location = new System.Drawing.Point(16, 56);
			this.onNewCheckBox.Name = "onNewCheckBox";
			this.onNewCheckBox.Size = new System.Drawing.Size(400, 24);
			this.onNewCheckBox.TabIndex = 0;
			this.onNewCheckBox.Text = "&Read a mail aloud when it is selected or opened";
			// 
			// extraInfoCheckBox
			// 
			this.extraInfoCheckBox.Location = new System.Drawing.Point(16, 88);
			this.extraInfoCheckBox.Name = "extraInfoCheckBox";
			this.extraInfoCheckBox.Size = new System.Drawing.Size(400, 24);
			this.extraInfoCheckBox.TabIndex = 1;
			this.extraInfoCheckBox.Text = "Read the sender or recipients, subject and &attachments before the message";
			// 
			// okButton
			// 
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Location = new System.Drawing.Point(200, 128);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(104, 24);
			this.okButton.TabIndex = 2;
			this.okButton.Text = "&OK";
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(312, 128);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(104, 24);
			this.cancelButton.TabIndex = 3;
			this.cancelButton.Text = "&Cancel";
			// 
			// OptionsForm
			// 
			this.AcceptButton = this.okButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(428, 168);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.extraInfoCheckBox);
			this.Controls.Add(this.onNewCheckBox);
			this.Controls.Add(this.stopButton);
			this.Controls.Add(this.playButton);
			this.Name = "OptionsForm";
			this.Text = "LoudMail Options";
			this.Closed += new System.EventHandler(this.OptionsForm_Closed);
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

			// The title is read first, then the check boxes and buttons top to bottom.
			str = OutlookOutloud.FormTools.makePlayStringForm(this);
			str += OutlookOutloud.FormTools.makePlayStringCheckbox(this.onNewCheckBox);
			str += OutlookOutloud.FormTools.makePlayStringCheckbox(this.extraInfoCheckBox);
			str += OutlookOutloud.FormTools.makePlayStringButton(this.okButton);
			str += OutlookOutloud.FormTools.makePlayStringButton(this.cancelButton);

			this.voice.speakNoRegisterString(str, this);
		}

		/// <summary>
		/// Stops speech so the text is not still being read after the dialog closes.
		/// </summary>
		private void OptionsForm_Closed(object sender, System.EventArgs e) {
			this.voice.stop();
		}
	}
}

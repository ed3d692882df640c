namespace TortaDor
{
    partial class ElriTra
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.firstLogo = new System.Windows.Forms.PictureBox();
            this.secondLogo = new System.Windows.Forms.PictureBox();
            this.keypadLight = new System.Windows.Forms.PictureBox();
            this.keypadPort = new System.Windows.Forms.Label();
            this.buzzerLight = new System.Windows.Forms.PictureBox();
            this.buzzerPort = new System.Windows.Forms.Label();
            this.keypadIdLabel = new System.Windows.Forms.Label();
            this.keypadId = new System.Windows.Forms.NumericUpDown();
            this.setIdButton = new System.Windows.Forms.Button();
            this.setIdResult = new System.Windows.Forms.Label();
            this.roundTimeLabel = new System.Windows.Forms.Label();
            this.roundTime = new System.Windows.Forms.NumericUpDown();
            this.SuspendLayout();
            // 
            // firstLogo
            // 
            this.firstLogo.Image = global::TortaDor.Properties.Resources.weltenia_logo_2022;
            this.firstLogo.Location = new System.Drawing.Point(12, 12);
            this.firstLogo.Name = "firstLogo";
            this.firstLogo.Size = new System.Drawing.Size(160, 60);
            this.firstLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            // 
            // secondLogo
            // 
            this.secondLogo.Image = global::TortaDor.Properties.Resources.quizygame_logo_223;
            this.secondLogo.Location = new System.Drawing.Point(188, 12);
            this.secondLogo.Name = "secondLogo";
            this.secondLogo.Size = new System.Drawing.Size(160, 60);
            this.secondLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            // 
            // keypadLight
            // 
            this.keypadLight.Image = global::TortaDor.Properties.Resources.red;
            this.keypadLight.Location = new System.Drawing.Point(12, 90);
            this.keypadLight.Name = "keypadLight";
            this.keypadLight.Size = new System.Drawing.Size(16, 16);
            // 
            // keypadPort
            // 
            this.keypadPort.AutoSize = true;
            this.keypadPort.Location = new System.Drawing.Point(36, 90);
            this.keypadPort.Name = "keypadPort";
            this.keypadPort.Text = "Keypads";
            // 
            // buzzerLight
            // 
            this.buzzerLight.Image = global::TortaDor.Properties.Resources.red;
            this.buzzerLight.Location = new System.Drawing.Point(188, 90);
            this.buzzerLight.Name = "buzzerLight";
            this.buzzerLight.Size = new System.Drawing.Size(16, 16);
            // 
            // buzzerPort
            // 
            this.buzzerPort.AutoSize = true;
            this.buzzerPort.Location = new System.Drawing.Point(212, 90);
            this.buzzerPort.Name = "buzzerPort";
            this.buzzerPort.Text = "Buzzers";
            // 
            // keypadIdLabel
            // 
            this.keypadIdLabel.AutoSize = true;
            this.keypadIdLabel.Location = new System.Drawing.Point(12, 126);
            this.keypadIdLabel.Name = "keypadIdLabel";
            this.keypadIdLabel.Text = "Keypad ID";
            // 
            // keypadId
            // 
            this.keypadId.Location = new System.Drawing.Point(110, 122);
            this.keypadId.Name = "keypadId";
            this.keypadId.Size = new System.Drawing.Size(70, 20);
            // 
            // setIdButton
            // 
            this.setIdButton.Location = new System.Drawing.Point(188, 120);
            this.setIdButton.Name = "setIdButton";
            this.setIdButton.Size = new System.Drawing.Size(75, 23);
            this.setIdButton.Text = "Set ID";
            this.setIdButton.Click += new System.EventHandler(this.setIdButton_Click);
            // 
            // setIdResult
            // 
            this.setIdResult.AutoSize = true;
            this.setIdResult.Location = new System.Drawing.Point(12, 152);
            this.setIdResult.Name = "setIdResult";
            // 
            // roundTimeLabel
            // 
            this.roundTimeLabel.AutoSize = true;
            this.roundTimeLabel.Location = new System.Drawing.Point(12, 182);
            this.roundTimeLabel.Name = "roundTimeLabel";
            this.roundTimeLabel.Text = "Round time (s)";
            // 
            // roundTime
            // 
            this.roundTime.Location = new System.Drawing.Point(110, 178);
            this.roundTime.Name = "roundTime";
            this.roundTime.Size = new System.Drawing.Size(70, 20);
            // 
            // ElriTra
            // 
            this.ClientSize = new System.Drawing.Size(360, 212);
            this.Controls.Add(this.firstLogo);
            this.Controls.Add(this.secondLogo);
            this.Controls.Add(this.keypadLight);
            this.Controls.Add(this.keypadPort);
            this.Controls.Add(this.buzzerLight);
            this.Controls.Add(this.buzzerPort);
            this.Controls.Add(this.keypadIdLabel);
            this.Controls.Add(this.keypadId);
            this.Controls.Add(this.setIdButton);
            this.Controls.Add(this.setIdResult);
            this.Controls.Add(this.roundTimeLabel);
            this.Controls.Add(this.roundTime);
            this.Icon = global::TortaDor.Properties.Resources.icon;
            this.Name = "ElriTra";
            this.Text = "TortaDor";
            this.Load += new System.EventHandler(this.ElriTra_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ElriTra_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.PictureBox firstLogo;
        private System.Windows.Forms.PictureBox secondLogo;
        private System.Windows.Forms.PictureBox keypadLight;
        private System.Windows.Forms.Label keypadPort;
        private System.Windows.Forms.PictureBox buzzerLight;
        private System.Windows.Forms.Label buzzerPort;
        private System.Windows.Forms.Label keypadIdLabel;
        private System.Windows.Forms.NumericUpDown keypadId;
        private System.Windows.Forms.Button setIdButton;
        private System.Windows.Forms.Label setIdResult;
        private System.Windows.Forms.Label roundTimeLabel;
        private System.Windows.Forms.NumericUpDown roundTime;
    }
}

/*
 * Shows the trial notice with the remaining compression count and a progress bar of uses spent. It
 * offers exit, buy, activate and test buttons. Produktaktivation and ActiveLanguage must be set
 * before the form loads, since Load reads DemoCount and the language. Activating opens the
 * activation dialog through the same Produktaktivation object.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace xshrinklib
{
	public class DemoForm : Form
	{
		private IContainer components;

		private Button m_TestItButton;

		private Button m_ExitButton;

		private Button m_AktivateButton;

		private Label Label2;

		private ProgressBar m_DemoCountProgressBar;

		private Label Label4;

		private Label Label3;

		private Label m_InfoDemoCount;

		private PictureBox pictureBox1;

		private Label Label1;

		private Button m_BuyButton;

		/// <summary>
		/// The three info strings stay empty until SetLanguage fills them. Strings 1 and 2 wrap the
		/// remaining count, and string 3 is shown when none is left.
		/// </summary>
		private string m_InfoString1 = "";

		private string m_InfoString2 = "";

		private string m_InfoString3 = "";

		private Produktaktivation m_Produktaktivation;

		private Languages.Language m_Language;

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(DemoForm));
			this.m_TestItButton = new Button();
			this.m_ExitButton = new Button();
			this.m_AktivateButton = new Button();
			this.Label2 = new Label();
			this.m_DemoCountProgressBar = new ProgressBar();
			this.Label4 = new Label();
			this.Label3 = new Label();
			this.m_InfoDemoCount = new Label();
			this.Label1 = new Label();
			this.m_BuyButton = new Button();
			this.pictureBox1 = new PictureBox();
			((ISupportInitialize)this.pictureBox1).BeginInit();
			base.SuspendLayout();
			this.m_TestItButton.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
			this.m_TestItButton.Location = new System.Drawing.Point(333, 183);
			this.m_TestItButton.Name = "m_TestItButton";
			this.m_TestItButton.Size = new System.Drawing.Size(169, 30);
			this.m_TestItButton.TabIndex = 1;
			this.m_TestItButton.Text = "X-Shrink jetzt testen!";
			this.m_TestItButton.UseVisualStyleBackColor = true;
			this.m_TestItButton.Click += new EventHandler(this.m_TestItButton_Click);
			this.m_ExitButton.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
			this.m_ExitButton.Location = new System.Drawing.Point(12, 183);
			this.m_ExitButton.Name = "m_ExitButton";
			this.m_ExitButton.Size = new System.Drawing.Size(83, 30);
			this.m_ExitButton.TabIndex = 2;
			this.m_ExitButton.Text = "Beenden";
			this.m_ExitButton.UseVisualStyleBackColor = true;
			this.m_ExitButton.Click += new EventHandler(this.m_ExitButton_Click);
			this.m_AktivateButton.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
			this.m_AktivateButton.Location = new System.Drawing.Point(217, 183);
			this.m_AktivateButton.Name = "m_AktivateButton";
			this.m_AktivateButton.Size = new System.Drawing.Size(110, 30);
			this.m_AktivateButton.TabIndex = 0;
			this.m_AktivateButton.Text = "Aktivieren";
			this.m_AktivateButton.UseVisualStyleBackColor = true;
			this.m_AktivateButton.Click += new EventHandler(this.m_AktivateButton_Click);
			this.Label2.AutoSize = true;
			this.Label2.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
			this.Label2.ForeColor = SystemColors.MenuHighlight;
			this.Label2.Location = new System.Drawing.Point(8, 155);
			this.Label2.Name = "Label2";
			this.Label2.Size = new System.Drawing.Size(16, 16);
			this.Label2.TabIndex = 3;
			this.Label2.Text = "0";
			this.m_DemoCountProgressBar.Location = new System.Drawing.Point(12, 137);
			this.m_DemoCountProgressBar.Name = "m_DemoCountProgressBar";
			this.m_DemoCountProgressBar.Size = new System.Drawing.Size(490, 15);
			this.m_DemoCountProgressBar.TabIndex = 4;
			this.Label4.AutoSize = true;
			this.Label4.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
			this.Label4.ForeColor = SystemColors.MenuHighlight;
			this.Label4.Location = new System.Drawing.Point(482, 155);
			this.Label4.Name = "Label4";
			this.Label4.Size = new System.Drawing.Size(24, 16);
			this.Label4.TabIndex = 5;
			this.Label4.Text = "20";
			this.Label3.AutoSize = true;
			this.Label3.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
			this.Label3.ForeColor = SystemColors.MenuHighlight;
			this.Label3.Location = new System.Drawing.Point(249, 155);
			this.Label3.Name = "Label3";
			this.Label3.Size = new System.Drawing.Size(24, 16);
			this.Label3.TabIndex = 6;
			this.Label3.Text = "10";
			this.m_InfoDemoCount.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Bold | FontStyle.Italic | FontStyle.Underline, GraphicsUnit.Point, 0);
			this.m_InfoDemoCount.ForeColor = SystemColors.MenuHighlight;
			this.m_InfoDemoCount.Location = new System.Drawing.Point(12, 115);
			this.m_InfoDemoCount.Name = "m_InfoDemoCount";
			this.m_InfoDemoCount.Size = new System.Drawing.Size(490, 19);
			this.m_InfoDemoCount.TabIndex = 7;
			this.m_InfoDemoCount.Text = "Sie dürfen noch 20 Excel-Dateien komprimieren!";
			this.m_InfoDemoCount.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.Label1.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Bold, GraphicsUnit.Point, 0);
			this.Label1.ForeColor = SystemColors.MenuHighlight;
			this.Label1.Location = new System.Drawing.Point(116, 12);
			this.Label1.Name = "Label1";
			this.Label1.Size = new System.Drawing.Size(386, 80);
			this.Label1.TabIndex = 9;
			this.Label1.Text = "Sie verwenden momentan die Demoversion von X-Shrink! Zum Kennenlernen stellen wir Ihnen maximal 20 Komprimierungen von X-Shrink zur Verfügung. ";
			this.Label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.m_BuyButton.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
			this.m_BuyButton.Location = new System.Drawing.Point(101, 183);
			this.m_BuyButton.Name = "m_BuyButton";
			this.m_BuyButton.Size = new System.Drawing.Size(110, 30);
			this.m_BuyButton.TabIndex = 10;
			this.m_BuyButton.Text = "Kaufen";
			this.m_BuyButton.UseVisualStyleBackColor = true;
			this.m_BuyButton.Click += new EventHandler(this.m_BuyButton_Click);
			this.pictureBox1.BorderStyle = BorderStyle.FixedSingle;
			this.pictureBox1.Image = xshrinklib.Properties.Resources.MrsX;
			this.pictureBox1.Location = new System.Drawing.Point(15, 12);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(100, 100);
			this.pictureBox1.SizeMode = PictureBoxSizeMode.StretchImage;
			this.pictureBox1.TabIndex = 8;
			this.pictureBox1.TabStop = false;
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = Color.White;
			base.ClientSize = new System.Drawing.Size(514, 225);
			base.Controls.Add(this.m_BuyButton);
			base.Controls.Add(this.Label1);
			base.Controls.Add(this.pictureBox1);
			base.Controls.Add(this.m_InfoDemoCount);
			base.Controls.Add(this.Label3);
			base.Controls.Add(this.Label4);
			base.Controls.Add(this.m_DemoCountProgressBar);
			base.Controls.Add(this.Label2);
			base.Controls.Add(this.m_AktivateButton);
			base.Controls.Add(this.m_ExitButton);
			base.Controls.Add(this.m_TestItButton);
			base.Icon = (Icon)resources.GetObject("$this.Icon");
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "DemoForm";
			base.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Hinweis";
			base.Load += new EventHandler(this.DemoForm_Load);
			((ISupportInitialize)this.pictureBox1).EndInit();
			base.ResumeLayout(false);
			base.PerformLayout();
		}

		public DemoForm()
		{
			this.InitializeComponent();
		}

		private void DemoForm_Load(object sender, EventArgs e)
		{
			this.SetLanguage();
			if (this.m_Produktaktivation.DemoCount != 0)
			{
				// With DemoCount 7 in English, this reads "You still can compress 7 additional
				// Excel-files!".
				this.m_InfoDemoCount.Text = this.m_InfoString1 + this.m_Produktaktivation.DemoCount.ToString() + this.m_InfoString2;
			}
			else
			{
				this.m_InfoDemoCount.Text = this.m_InfoString3;
			}
			// The bar keeps its default 0 to 100 range, and each use spent is worth 5. DemoCount
			// 20 gives 0, DemoCount 12 gives 40, and DemoCount 0 gives 100. Only counts from 0 to
			// 20 stay inside that range.
			this.m_DemoCountProgressBar.Value = 100 - 5 * this.m_Produktaktivation.DemoCount;
		}

		private void m_ExitButton_Click(object sender, EventArgs e)
		{
			base.DialogResult = DialogResult.Cancel;
			base.Close();
		}

		private void m_BuyButton_Click(object sender, EventArgs e)
		{
			// The form stays open after buying so the user can still activate or test.
			this.m_Produktaktivation.BuyProduct();
		}

		/// <summary>
		/// The notice is hidden while the activation dialog is up. It closes with OK only when
		/// ShowActivationForm returns true; otherwise it reappears.
		/// </summary>
		private void m_AktivateButton_Click(object sender, EventArgs e)
		{
			this.Visible = false;
			this.m_Produktaktivation.ActiveLanguage = this.m_Language;
			if (this.m_Produktaktivation.ShowActivationForm())
			{
				base.DialogResult = DialogResult.OK;
				base.Close();
			}
			this.Visible = true;
		}

		private void m_TestItButton_Click(object sender, EventArgs e)
		{
			// Testing returns OK just like a successful activation, so the DialogResult does not
			// say which of the two happened.
			base.DialogResult = DialogResult.OK;
			base.Close();
		}

		internal Produktaktivation Produktaktivation
		{
			set
			{
				this.m_Produktaktivation = value;
			}
		}

		public Languages.Language ActiveLanguage
		{
			set
			{
				this.m_Language = value;
			}
		}

		private void SetLanguage()
		{
			if (this.m_Language == Languages.Language.DE)
			{
				this.Text = "Hinweis";
				this.Label1.Text = "Sie verwenden momentan die Demoversion von X-Shrink! Zum Kennenlernen der Anwendung stehen Ihnen maximal 20 Komprimierungen zur Verfügung.";
				this.m_InfoString1 = "Sie können noch ";
				this.m_InfoString2 = " Excel-Dateien komprimieren!";
				this.m_InfoString3 = "Sie haben schon alle Versuche ausgeschöpft!!!";
				this.m_ExitButton.Text = "Beenden";
				this.m_BuyButton.Text = "Kaufen";
				this.m_AktivateButton.Text = "Aktivieren";
				this.m_TestItButton.Text = "Jetzt testen!";
				return;
			}
			if (this.m_Language == Languages.Language.EN)
			{
				this.Text = "Warning";
				this.Label1.Text = "Your are using the trial version of X-Shrink! For trial, you will have 20 tries to test the compression.";
				this.m_InfoString1 = "You still can compress ";
				this.m_InfoString2 = " additional Excel-files!";
				this.m_InfoString3 = "You exceeded all your tries!";
				this.m_ExitButton.Text = "Exit";
				this.m_BuyButton.Text = "Buy";
				this.m_AktivateButton.Text = "Activate";
				this.m_TestItButton.Text = "Test now!";
			}
		}
	}
}

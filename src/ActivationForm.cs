/*
 * Shows a dialog where the user types a product key in five boxes and saves it through the
 * Produktaktivation object once that object accepts it. Each box's TextChanged handler moves the
 * caret to the next box when five characters are present. It rebuilds the dash-joined key and
 * enables the activate button only while CheckActivationKey accepts it. The caller must assign
 * Produktaktivation and ActiveLanguage before showing the form, because Load reads the language
 * and the handlers call into the activation object. Activate closes with OK after
 * SaveActivationKey, and cancel closes with Cancel.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace xshrinklib
{
	public class ActivationForm : Form
	{
		/// <summary>
		/// Assigned through the set-only Produktaktivation property and used by the handlers to
		/// check and save the key.
		/// </summary>
		private Produktaktivation m_Produktaktivation;

		/// <summary>
		/// Read once in Load by SetLanguage, so changing it after the form is shown has no effect.
		/// </summary>
		private Languages.Language m_Language;

		private IContainer components;

		private TextBox m_RegKey5;

		private Label label9;

		private TextBox m_RegKey4;

		private Button m_AktivationButton;

		private Button m_ExitButton;

		private Label label8;

		private TextBox m_RegKey1;

		private GroupBox m_GroupBox;

		private TextBox m_RegKey3;

		private Label label7;

		private TextBox m_RegKey2;

		private Label label6;

		public ActivationForm()
		{
			this.InitializeComponent();
		}

		private void ActivationForm_Load(object sender, EventArgs e)
		{
			this.SetLanguage();
		}

		private void m_ExitButton_Click(object sender, EventArgs e)
		{
			base.DialogResult = DialogResult.Cancel;
			base.Close();
		}

		private void m_AktivationButton_Click(object sender, EventArgs e)
		{
			// Reaches here only while the button is enabled, which the TextChanged handlers allow
			// only after CheckActivationKey accepted this same five-part string.
			this.m_Produktaktivation.SaveActivationKey(this.m_RegKey1.Text + "-" + this.m_RegKey2.Text + "-" + this.m_RegKey3.Text + "-" + this.m_RegKey4.Text + "-" + this.m_RegKey5.Text);
			base.DialogResult = DialogResult.OK;
			base.Close();
		}

		/// <summary>
		/// The first box alone allows 29 characters, five groups of five plus four dashes, so a
		/// whole pasted key fits. Longer text is split on dashes and spread over the boxes, with
		/// each group cut to five characters. For example, "ABCDE-FGHIJ-KLMNO-PQRST-UVWXY" fills
		/// all five boxes. Each Text assignment raises that box's own TextChanged handler, so the
		/// check at the end sees the filled boxes.
		/// </summary>
		private void m_RegKey1_TextChanged(object sender, EventArgs e)
		{
			if (this.m_RegKey1.Text.Length > 5)
			{
				string[] keyParts = this.m_RegKey1.Text.Split('-');
				if (keyParts.Length > 0)
				{
					// Setting the first box to at most five characters re-enters this handler,
					// which then takes the five-character branch.
					this.m_RegKey1.Text = keyParts[0].Substring(0, Math.Min(5, keyParts[0].Length));
				}
				if (keyParts.Length > 1)
				{
					this.m_RegKey2.Text = keyParts[1].Substring(0, Math.Min(5, keyParts[1].Length));
				}
				if (keyParts.Length > 2)
				{
					this.m_RegKey3.Text = keyParts[2].Substring(0, Math.Min(5, keyParts[2].Length));
				}
				if (keyParts.Length > 3)
				{
					this.m_RegKey4.Text = keyParts[3].Substring(0, Math.Min(5, keyParts[3].Length));
				}
				if (keyParts.Length > 4)
				{
					this.m_RegKey5.Text = keyParts[4].Substring(0, Math.Min(5, keyParts[4].Length));
				}
			}
			else if (this.m_RegKey1.Text.Length == 5)
			{
				// Focus returns false when the box cannot take focus, and the caret then stays
				// put.
				if (this.m_RegKey1.Focus())
				{
					this.m_RegKey2.Focus();
				}
			}
			else
			{
				this.m_AktivationButton.Enabled = false;
			}
			// This check runs for the first box whatever its length. A key from a paste is
			// therefore checked as soon as the distribution above has filled the boxes.
			if (this.m_RegKey1.Text != "" && this.m_RegKey2.Text != "" && this.m_RegKey3.Text != "" && this.m_RegKey4.Text != "" && this.m_RegKey5.Text != "")
			{
				if (this.m_Produktaktivation.CheckActivationKey(this.m_RegKey1.Text + "-" + this.m_RegKey2.Text + "-" + this.m_RegKey3.Text + "-" + this.m_RegKey4.Text + "-" + this.m_RegKey5.Text))
				{
					this.m_AktivationButton.Enabled = true;
					// Moving focus to the button lets Enter or Space activate straight after a
					// valid paste.
					this.m_AktivationButton.Focus();
					return;
				}
				this.m_AktivationButton.Enabled = false;
			}
		}

		/// <summary>
		/// Boxes two to four follow the same pattern: with exactly five characters they advance
		/// focus and check the full key, and any other length disables the button.
		/// </summary>
		private void m_RegKey2_TextChanged(object sender, EventArgs e)
		{
			if (this.m_RegKey2.Text.Length == 5)
			{
				if (this.m_RegKey2.Focus())
				{
					this.m_RegKey3.Focus();
				}
				if (this.m_RegKey1.Text != "" && this.m_RegKey2.Text != "" && this.m_RegKey3.Text != "" && this.m_RegKey4.Text != "" && this.m_RegKey5.Text != "")
				{
					if (this.m_Produktaktivation.CheckActivationKey(this.m_RegKey1.Text + "-" + this.m_RegKey2.Text + "-" + this.m_RegKey3.Text + "-" + this.m_RegKey4.Text + "-" + this.m_RegKey5.Text))
					{
						this.m_AktivationButton.Enabled = true;
						return;
					}
					this.m_AktivationButton.Enabled = false;
					return;
				}
			}
			else
			{
				this.m_AktivationButton.Enabled = false;
			}
		}

		private void m_RegKey3_TextChanged(object sender, EventArgs e)
		{
			if (this.m_RegKey3.Text.Length == 5)
			{
				if (this.m_RegKey3.Focus())
				{
					this.m_RegKey4.Focus();
				}
				if (this.m_RegKey1.Text != "" && this.m_RegKey2.Text != "" && this.m_RegKey3.Text != "" && this.m_RegKey4.Text != "" && this.m_RegKey5.Text != "")
				{
					if (this.m_Produktaktivation.CheckActivationKey(this.m_RegKey1.Text + "-" + this.m_RegKey2.Text + "-" + this.m_RegKey3.Text + "-" + this.m_RegKey4.Text + "-" + this.m_RegKey5.Text))
					{
						this.m_AktivationButton.Enabled = true;
						return;
					}
					this.m_AktivationButton.Enabled = false;
					return;
				}
			}
			else
			{
				this.m_AktivationButton.Enabled = false;
			}
		}

		private void m_RegKey4_TextChanged(object sender, EventArgs e)
		{
			if (this.m_RegKey4.Text.Length == 5)
			{
				if (this.m_RegKey4.Focus())
				{
					this.m_RegKey5.Focus();
				}
				if (this.m_RegKey1.Text != "" && this.m_RegKey2.Text != "" && this.m_RegKey3.Text != "" && this.m_RegKey4.Text != "" && this.m_RegKey5.Text != "")
				{
					if (this.m_Produktaktivation.CheckActivationKey(this.m_RegKey1.Text + "-" + this.m_RegKey2.Text + "-" + this.m_RegKey3.Text + "-" + this.m_RegKey4.Text + "-" + this.m_RegKey5.Text))
					{
						this.m_AktivationButton.Enabled = true;
						return;
					}
					this.m_AktivationButton.Enabled = false;
					return;
				}
			}
			else
			{
				this.m_AktivationButton.Enabled = false;
			}
		}

		/// <summary>
		/// The last box has no next box to move to, so it only checks the key.
		/// </summary>
		private void m_RegKey5_TextChanged(object sender, EventArgs e)
		{
			if (this.m_RegKey5.Text.Length == 5)
			{
				if (this.m_RegKey1.Text != "" && this.m_RegKey2.Text != "" && this.m_RegKey3.Text != "" && this.m_RegKey4.Text != "" && this.m_RegKey5.Text != "")
				{
					if (this.m_Produktaktivation.CheckActivationKey(this.m_RegKey1.Text + "-" + this.m_RegKey2.Text + "-" + this.m_RegKey3.Text + "-" + this.m_RegKey4.Text + "-" + this.m_RegKey5.Text))
					{
						this.m_AktivationButton.Enabled = true;
						return;
					}
					this.m_AktivationButton.Enabled = false;
					return;
				}
			}
			else
			{
				this.m_AktivationButton.Enabled = false;
			}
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

		/// <summary>
		/// Any language other than DE or EN keeps the German texts set in InitializeComponent.
		/// </summary>
		private void SetLanguage()
		{
			if (this.m_Language == Languages.Language.DE)
			{
				this.Text = "Produktaktivierung";
				this.m_GroupBox.Text = "Bitte den Aktivierungsschlüssel eingeben";
				this.m_AktivationButton.Text = "Aktivieren";
				this.m_ExitButton.Text = "Abbrechen";
				return;
			}
			if (this.m_Language == Languages.Language.EN)
			{
				this.Text = "Activation of Product";
				this.m_GroupBox.Text = "Please insert the Activation-Key";
				this.m_AktivationButton.Text = "Activate";
				this.m_ExitButton.Text = "Cancel";
			}
		}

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
			ComponentResourceManager resources = new ComponentResourceManager(typeof(ActivationForm));
			this.m_RegKey5 = new TextBox();
			this.label9 = new Label();
			this.m_RegKey4 = new TextBox();
			this.m_AktivationButton = new Button();
			this.m_ExitButton = new Button();
			this.label8 = new Label();
			this.m_RegKey1 = new TextBox();
			this.m_GroupBox = new GroupBox();
			this.m_RegKey3 = new TextBox();
			this.label7 = new Label();
			this.m_RegKey2 = new TextBox();
			this.label6 = new Label();
			this.m_GroupBox.SuspendLayout();
			base.SuspendLayout();
			this.m_RegKey5.CharacterCasing = CharacterCasing.Upper;
			this.m_RegKey5.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
			this.m_RegKey5.Location = new System.Drawing.Point(385, 24);
			this.m_RegKey5.MaxLength = 5;
			this.m_RegKey5.Name = "m_RegKey5";
			this.m_RegKey5.Size = new System.Drawing.Size(70, 22);
			this.m_RegKey5.TabIndex = 4;
			this.m_RegKey5.TextAlign = HorizontalAlignment.Center;
			this.m_RegKey5.TextChanged += new EventHandler(this.m_RegKey5_TextChanged);
			this.label9.AutoSize = true;
			this.label9.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
			this.label9.Location = new System.Drawing.Point(370, 27);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(13, 16);
			this.label9.TabIndex = 17;
			this.label9.Text = "-";
			this.m_RegKey4.CharacterCasing = CharacterCasing.Upper;
			this.m_RegKey4.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
			this.m_RegKey4.Location = new System.Drawing.Point(298, 24);
			this.m_RegKey4.MaxLength = 5;
			this.m_RegKey4.Name = "m_RegKey4";
			this.m_RegKey4.Size = new System.Drawing.Size(70, 22);
			this.m_RegKey4.TabIndex = 3;
			this.m_RegKey4.TextAlign = HorizontalAlignment.Center;
			this.m_RegKey4.TextChanged += new EventHandler(this.m_RegKey4_TextChanged);
			this.m_AktivationButton.Enabled = false;
			this.m_AktivationButton.Location = new System.Drawing.Point(86, 52);
			this.m_AktivationButton.Name = "m_AktivationButton";
			this.m_AktivationButton.Size = new System.Drawing.Size(320, 30);
			this.m_AktivationButton.TabIndex = 5;
			this.m_AktivationButton.Text = "Aktivieren";
			this.m_AktivationButton.UseVisualStyleBackColor = true;
			this.m_AktivationButton.Click += new EventHandler(this.m_AktivationButton_Click);
			this.m_ExitButton.Location = new System.Drawing.Point(353, 107);
			this.m_ExitButton.Name = "m_ExitButton";
			this.m_ExitButton.Size = new System.Drawing.Size(151, 30);
			this.m_ExitButton.TabIndex = 6;
			this.m_ExitButton.Text = "Abbrechen";
			this.m_ExitButton.UseVisualStyleBackColor = true;
			this.m_ExitButton.Click += new EventHandler(this.m_ExitButton_Click);
			this.label8.AutoSize = true;
			this.label8.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
			this.label8.Location = new System.Drawing.Point(283, 27);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(13, 16);
			this.label8.TabIndex = 15;
			this.label8.Text = "-";
			this.m_RegKey1.CharacterCasing = CharacterCasing.Upper;
			this.m_RegKey1.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
			this.m_RegKey1.Location = new System.Drawing.Point(37, 24);
			this.m_RegKey1.MaxLength = 29;
			this.m_RegKey1.Name = "m_RegKey1";
			this.m_RegKey1.Size = new System.Drawing.Size(70, 22);
			this.m_RegKey1.TabIndex = 0;
			this.m_RegKey1.TextAlign = HorizontalAlignment.Center;
			this.m_RegKey1.TextChanged += new EventHandler(this.m_RegKey1_TextChanged);
			this.m_GroupBox.Controls.Add(this.m_AktivationButton);
			this.m_GroupBox.Controls.Add(this.m_RegKey5);
			this.m_GroupBox.Controls.Add(this.label9);
			this.m_GroupBox.Controls.Add(this.m_RegKey4);
			this.m_GroupBox.Controls.Add(this.label8);
			this.m_GroupBox.Controls.Add(this.m_RegKey3);
			this.m_GroupBox.Controls.Add(this.label7);
			this.m_GroupBox.Controls.Add(this.m_RegKey2);
			this.m_GroupBox.Controls.Add(this.label6);
			this.m_GroupBox.Controls.Add(this.m_RegKey1);
			this.m_GroupBox.Location = new System.Drawing.Point(12, 7);
			this.m_GroupBox.Name = "m_GroupBox";
			this.m_GroupBox.Size = new System.Drawing.Size(493, 94);
			this.m_GroupBox.TabIndex = 8;
			this.m_GroupBox.TabStop = false;
			this.m_GroupBox.Text = "Bitte den Aktivierungsschlüssel eingeben";
			this.m_RegKey3.CharacterCasing = CharacterCasing.Upper;
			this.m_RegKey3.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
			this.m_RegKey3.Location = new System.Drawing.Point(211, 24);
			this.m_RegKey3.MaxLength = 5;
			this.m_RegKey3.Name = "m_RegKey3";
			this.m_RegKey3.Size = new System.Drawing.Size(70, 22);
			this.m_RegKey3.TabIndex = 2;
			this.m_RegKey3.TextAlign = HorizontalAlignment.Center;
			this.m_RegKey3.TextChanged += new EventHandler(this.m_RegKey3_TextChanged);
			this.label7.AutoSize = true;
			this.label7.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
			this.label7.Location = new System.Drawing.Point(196, 27);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(13, 16);
			this.label7.TabIndex = 13;
			this.label7.Text = "-";
			this.m_RegKey2.CharacterCasing = CharacterCasing.Upper;
			this.m_RegKey2.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
			this.m_RegKey2.Location = new System.Drawing.Point(124, 24);
			this.m_RegKey2.MaxLength = 5;
			this.m_RegKey2.Name = "m_RegKey2";
			this.m_RegKey2.Size = new System.Drawing.Size(70, 22);
			this.m_RegKey2.TabIndex = 1;
			this.m_RegKey2.TextAlign = HorizontalAlignment.Center;
			this.m_RegKey2.TextChanged += new EventHandler(this.m_RegKey2_TextChanged);
			this.label6.AutoSize = true;
			this.label6.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
			this.label6.Location = new System.Drawing.Point(109, 27);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(13, 16);
			this.label6.TabIndex = 11;
			this.label6.Text = "-";
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = Color.White;
			base.ClientSize = new System.Drawing.Size(515, 143);
			base.Controls.Add(this.m_GroupBox);
			base.Controls.Add(this.m_ExitButton);
			base.FormBorderStyle = FormBorderStyle.FixedDialog;
			base.Icon = (Icon)resources.GetObject("$this.Icon");
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "ActivationForm";
			base.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Produktaktivierung";
			base.Load += new EventHandler(this.ActivationForm_Load);
			this.m_GroupBox.ResumeLayout(false);
			this.m_GroupBox.PerformLayout();
			base.ResumeLayout(false);
		}
	}
}

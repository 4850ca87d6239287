/*
 * Shows a two-button window that drives one shared Program: the first button stages wav files into
 * a temp folder, and the second copies the resulting vag files out and deletes that folder.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace VagTool
{
	public class MainForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Created once and kept for the form's lifetime, so the file map from the first click is
		/// still there for the second.
		/// </summary>
		Program m_tool;

		public MainForm()
		{
			InitializeComponent();

			m_tool = new Program ();
		}

		[STAThread]
		static void Main(string[] args)
		{
			Application.Run (new MainForm ());
		}

		private void m_btnCopyWavs_Click(object sender, EventArgs e)
		{
			m_tool.copyWavs ();
		}

		private void m_btnCopyVags_Click(object sender, EventArgs e)
		{
			m_tool.copyVags ();
		}
		#region Windows Forms Designer generated code
	
		private IContainer components;
		private Button m_btnCopyWavs;
		private Button m_btnCopyVags;

		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
				components.Dispose();
			base.Dispose( disposing );
		}
		
		private void InitializeComponent()
		{
			this.m_btnCopyWavs = new System.Windows.Forms.Button();
			this.m_btnCopyVags = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// m_btnCopyWavs
			// 
			this.m_btnCopyWavs.Location = new System.Drawing.Point(12, 12);
			this.m_btnCopyWavs.Name = "m_btnCopyWavs";
			this.m_btnCopyWavs.Size = new System.Drawing.Size(175, 37);
			this.m_btnCopyWavs.TabIndex = 0;
			this.m_btnCopyWavs.Text = "Copy wavs to temp folder ...";
			this.m_btnCopyWavs.UseVisualStyleBackColor = true;
			this.m_btnCopyWavs.Click += new System.EventHandler(this.m_btnCopyWavs_Click);
			// 
			// m_btnCopyVags
			// 
			this.m_btnCopyVags.Location = new System.Drawing.Point(12, 71);
			this.m_btnCopyVags.Name = "m_btnCopyVags";
			this.m_btnCopyVags.Size = new System.Drawing.Size(175, 38);
			this.m_btnCopyVags.TabIndex = 1;
			this.m_btnCopyVags.Text = "Copy vags to XSound_VAG ...";
			this.m_btnCopyVags.UseVisualStyleBackColor = true;
			this.m_btnCopyVags.Click += new System.EventHandler(this.m_btnCopyVags_Click);
			// 
			// MainForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(403, 228);
			this.Controls.Add(this.m_btnCopyVags);
			this.Controls.Add(this.m_btnCopyWavs);
			this.Name = "MainForm";
			this.Text = "MainForm";
			this.ResumeLayout(false);

		}
		#endregion
	}
}

namespace EditorRobobo
{
    partial class Form1
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.open = new System.Windows.Forms.OpenFileDialog();
            this.button3 = new System.Windows.Forms.Button();
            this.guiMapa1 = new GUIMapa();
            this.save = new System.Windows.Forms.SaveFileDialog();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(22, 12);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 0;
            this.button1.Text = "Cargar";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(103, 12);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 2;
            this.button2.Text = "Generar A*";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Enabled = false;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // open
            // 
            this.open.FileName = "*.txt";
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(184, 12);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(75, 23);
            this.button3.TabIndex = 3;
            this.button3.Text = "Guardar";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Enabled = false;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // guiMapa1
            // 
            this.guiMapa1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.guiMapa1.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.guiMapa1.Location = new System.Drawing.Point(22, 41);
            this.guiMapa1.Name = "guiMapa1";
            this.guiMapa1.Size = new System.Drawing.Size(1116, 558);
            this.guiMapa1.TabIndex = 1;
            // 
            // save
            // 
            this.save.FileName = "*.txt";
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1167, 622);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.guiMapa1);
            this.Controls.Add(this.button1);
            this.DoubleBuffered = true;
            this.Name = "Form1";
            this.Text = "Form1";
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button button1;
        private GUIMapa guiMapa1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.OpenFileDialog open;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.SaveFileDialog save;
    }
}

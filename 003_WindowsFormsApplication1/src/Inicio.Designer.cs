namespace WindowsFormsApplication1
{
    partial class Inicio
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Inicio));
            this.lnkCancelar = new System.Windows.Forms.LinkLabel();
            this.lblBuscando = new System.Windows.Forms.Label();
            this.lbltexto2 = new System.Windows.Forms.Label();
            this.imgactualizando = new System.Windows.Forms.PictureBox();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.lblTitulo = new System.Windows.Forms.Label();
            this.imgcorrecto = new System.Windows.Forms.PictureBox();
            this.lblnoseencontraron = new System.Windows.Forms.Label();
            this.lbltexto = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.imgactualizando)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgcorrecto)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // lnkCancelar
            // 
            this.lnkCancelar.ActiveLinkColor = System.Drawing.Color.White;
            this.lnkCancelar.AutoSize = true;
            this.lnkCancelar.BackColor = System.Drawing.Color.Transparent;
            this.lnkCancelar.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lnkCancelar.ForeColor = System.Drawing.Color.White;
            this.lnkCancelar.LinkColor = System.Drawing.Color.White;
            this.lnkCancelar.Location = new System.Drawing.Point(274, 445);
            this.lnkCancelar.Name = "lnkCancelar";
            this.lnkCancelar.Size = new System.Drawing.Size(0, 27);
            this.lnkCancelar.TabIndex = 0;
            this.lnkCancelar.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lnkCancelar.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkCancelar_LinkClicked);
            // 
            // lblBuscando
            // 
            this.lblBuscando.AutoSize = true;
            this.lblBuscando.BackColor = System.Drawing.Color.Transparent;
            this.lblBuscando.Font = new System.Drawing.Font("Arial", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBuscando.ForeColor = System.Drawing.Color.White;
            this.lblBuscando.Location = new System.Drawing.Point(34, 253);
            this.lblBuscando.Name = "lblBuscando";
            this.lblBuscando.Size = new System.Drawing.Size(0, 32);
            this.lblBuscando.TabIndex = 2;
            this.lblBuscando.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbltexto2
            // 
            this.lbltexto2.AutoSize = true;
            this.lbltexto2.BackColor = System.Drawing.Color.Transparent;
            this.lbltexto2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbltexto2.ForeColor = System.Drawing.Color.White;
            this.lbltexto2.Location = new System.Drawing.Point(46, 297);
            this.lbltexto2.Name = "lbltexto2";
            this.lbltexto2.Size = new System.Drawing.Size(0, 18);
            this.lbltexto2.TabIndex = 3;
            this.lbltexto2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // imgactualizando
            // 
            this.imgactualizando.BackColor = System.Drawing.Color.White;
            this.imgactualizando.Image = global::ActualizadorSRM.Properties.Resources.loading;
            this.imgactualizando.Location = new System.Drawing.Point(156, 128);
            this.imgactualizando.Name = "imgactualizando";
            this.imgactualizando.Size = new System.Drawing.Size(78, 78);
            this.imgactualizando.TabIndex = 1;
            this.imgactualizando.TabStop = false;
            // 
            // timer1
            // 
            this.timer1.Interval = 2000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // pictureBox2
            // 
            this.pictureBox2.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox2.BackgroundImage = global::ActualizadorSRM.Properties.Resources.updater_150;
            this.pictureBox2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBox2.Location = new System.Drawing.Point(8, 12);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(52, 51);
            this.pictureBox2.TabIndex = 4;
            this.pictureBox2.TabStop = false;
            // 
            // pictureBox3
            // 
            this.pictureBox3.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox3.BackgroundImage = global::ActualizadorSRM.Properties.Resources.logo_sr_movil_2020;
            this.pictureBox3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pictureBox3.Location = new System.Drawing.Point(267, 14);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(127, 59);
            this.pictureBox3.TabIndex = 5;
            this.pictureBox3.TabStop = false;
            this.pictureBox3.Visible = false;
            // 
            // lblTitulo
            // 
            this.lblTitulo.AutoSize = true;
            this.lblTitulo.BackColor = System.Drawing.Color.Transparent;
            this.lblTitulo.Font = new System.Drawing.Font("Arial", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitulo.ForeColor = System.Drawing.Color.White;
            this.lblTitulo.Location = new System.Drawing.Point(68, 22);
            this.lblTitulo.Name = "lblTitulo";
            this.lblTitulo.Size = new System.Drawing.Size(0, 32);
            this.lblTitulo.TabIndex = 6;
            this.lblTitulo.Click += new System.EventHandler(this.label2_Click);
            // 
            // imgcorrecto
            // 
            this.imgcorrecto.BackColor = System.Drawing.Color.Transparent;
            this.imgcorrecto.BackgroundImage = global::ActualizadorSRM.Properties.Resources.correcto;
            this.imgcorrecto.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.imgcorrecto.Location = new System.Drawing.Point(138, 113);
            this.imgcorrecto.Name = "imgcorrecto";
            this.imgcorrecto.Size = new System.Drawing.Size(121, 117);
            this.imgcorrecto.TabIndex = 7;
            this.imgcorrecto.TabStop = false;
            this.imgcorrecto.Visible = false;
            this.imgcorrecto.Click += new System.EventHandler(this.imgcorrecto_Click);
            // 
            // lblnoseencontraron
            // 
            this.lblnoseencontraron.AutoSize = true;
            this.lblnoseencontraron.BackColor = System.Drawing.Color.Transparent;
            this.lblnoseencontraron.Font = new System.Drawing.Font("Arial", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblnoseencontraron.ForeColor = System.Drawing.Color.White;
            this.lblnoseencontraron.Location = new System.Drawing.Point(22, 253);
            this.lblnoseencontraron.Name = "lblnoseencontraron";
            this.lblnoseencontraron.Size = new System.Drawing.Size(0, 32);
            this.lblnoseencontraron.TabIndex = 8;
            this.lblnoseencontraron.Visible = false;
            // 
            // lbltexto
            // 
            this.lbltexto.AutoSize = true;
            this.lbltexto.BackColor = System.Drawing.Color.Transparent;
            this.lbltexto.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbltexto.ForeColor = System.Drawing.Color.White;
            this.lbltexto.Location = new System.Drawing.Point(62, 297);
            this.lbltexto.Name = "lbltexto";
            this.lbltexto.Size = new System.Drawing.Size(0, 18);
            this.lbltexto.TabIndex = 9;
            this.lbltexto.Visible = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.BackgroundImage = global::ActualizadorSRM.Properties.Resources.logo_ns;
            this.pictureBox1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pictureBox1.Location = new System.Drawing.Point(138, 347);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(121, 59);
            this.pictureBox1.TabIndex = 10;
            this.pictureBox1.TabStop = false;
            // 
            // Inicio
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.BackgroundImage = global::ActualizadorSRM.Properties.Resources.fondo;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(400, 500);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.lbltexto);
            this.Controls.Add(this.lblnoseencontraron);
            this.Controls.Add(this.imgcorrecto);
            this.Controls.Add(this.lblTitulo);
            this.Controls.Add(this.pictureBox3);
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this.lbltexto2);
            this.Controls.Add(this.lblBuscando);
            this.Controls.Add(this.imgactualizando);
            this.Controls.Add(this.lnkCancelar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Inicio";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Actualizador Online SRM";
            this.Load += new System.EventHandler(this.Inicio_Load);
            this.Shown += new System.EventHandler(this.Inicio_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.imgactualizando)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgcorrecto)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.LinkLabel lnkCancelar;
        private System.Windows.Forms.Label lblBuscando;
        private System.Windows.Forms.Label lbltexto2;
        private System.Windows.Forms.PictureBox imgactualizando;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.Label lblTitulo;
        private System.Windows.Forms.PictureBox imgcorrecto;
        private System.Windows.Forms.Label lblnoseencontraron;
        private System.Windows.Forms.Label lbltexto;
        private System.Windows.Forms.PictureBox pictureBox1;
    }
}

#pragma warning disable 1591

namespace WindowsFormsApplication1
{
	partial class Principal
	{
		/// <summary>
		/// Designer variable used to keep track of non-visual components.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Disposes resources used by the form.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Principal));
            this.pBarActualizacion = new System.Windows.Forms.ProgressBar();
            this.lblTituloPrincipal = new System.Windows.Forms.Label();
            this.lblMensajeDescargando = new System.Windows.Forms.Label();
            this.lblVersionActual = new System.Windows.Forms.Label();
            this.btnCancelar = new System.Windows.Forms.Button();
            this.btnActualizar = new System.Windows.Forms.Button();
            this.lblNuevaVersion = new System.Windows.Forms.Label();
            this.txtVersionActual = new System.Windows.Forms.TextBox();
            this.txtNuevaVersion = new System.Windows.Forms.TextBox();
            this.txtLogCambios = new System.Windows.Forms.RichTextBox();
            this.lblSpeed = new System.Windows.Forms.Label();
            this.lblDescargado = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.lblServicioyEnlace = new System.Windows.Forms.Label();
            this.lblAplicacionAndroid = new System.Windows.Forms.Label();
            this.lblUltimaVer = new System.Windows.Forms.Label();
            this.txtUltimaApp = new System.Windows.Forms.TextBox();
            this.txtActualApp = new System.Windows.Forms.TextBox();
            this.lblVersionActual2 = new System.Windows.Forms.Label();
            this.txtVersionActualDelivery = new System.Windows.Forms.TextBox();
            this.lblVersionActualDelivery = new System.Windows.Forms.Label();
            this.txtVersionNuevaDelivery = new System.Windows.Forms.TextBox();
            this.lblVersionNuevaDelivery = new System.Windows.Forms.Label();
            this.lblTituloDelivery = new System.Windows.Forms.Label();
            this.imgAppAndroidAdvertencia = new System.Windows.Forms.PictureBox();
            this.imgLibDeliveryAdvertencia = new System.Windows.Forms.PictureBox();
            this.imgServicioEnlaceAdvertencia = new System.Windows.Forms.PictureBox();
            this.lblRev = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgAppAndroidAdvertencia)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgLibDeliveryAdvertencia)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgServicioEnlaceAdvertencia)).BeginInit();
            this.SuspendLayout();
            // 
            // pBarActualizacion
            // 
            this.pBarActualizacion.Location = new System.Drawing.Point(12, 461);
            this.pBarActualizacion.Name = "pBarActualizacion";
            this.pBarActualizacion.Size = new System.Drawing.Size(420, 25);
            this.pBarActualizacion.TabIndex = 0;
            // 
            // lblTituloPrincipal
            // 
            this.lblTituloPrincipal.AutoSize = true;
            this.lblTituloPrincipal.BackColor = System.Drawing.Color.Transparent;
            this.lblTituloPrincipal.Font = new System.Drawing.Font("Arial", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTituloPrincipal.ForeColor = System.Drawing.Color.White;
            this.lblTituloPrincipal.Location = new System.Drawing.Point(86, 29);
            this.lblTituloPrincipal.Name = "lblTituloPrincipal";
            this.lblTituloPrincipal.Size = new System.Drawing.Size(0, 32);
            this.lblTituloPrincipal.TabIndex = 1;
            // 
            // lblMensajeDescargando
            // 
            this.lblMensajeDescargando.AutoSize = true;
            this.lblMensajeDescargando.BackColor = System.Drawing.Color.Transparent;
            this.lblMensajeDescargando.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMensajeDescargando.Location = new System.Drawing.Point(9, 500);
            this.lblMensajeDescargando.Name = "lblMensajeDescargando";
            this.lblMensajeDescargando.Size = new System.Drawing.Size(0, 14);
            this.lblMensajeDescargando.TabIndex = 2;
            this.lblMensajeDescargando.Visible = false;
            // 
            // lblVersionActual
            // 
            this.lblVersionActual.AutoSize = true;
            this.lblVersionActual.BackColor = System.Drawing.Color.Transparent;
            this.lblVersionActual.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblVersionActual.ForeColor = System.Drawing.Color.Black;
            this.lblVersionActual.Location = new System.Drawing.Point(14, 114);
            this.lblVersionActual.Name = "lblVersionActual";
            this.lblVersionActual.Size = new System.Drawing.Size(0, 18);
            this.lblVersionActual.TabIndex = 3;
            // 
            // btnCancelar
            // 
            this.btnCancelar.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(209)))), ((int)(((byte)(135)))));
            this.btnCancelar.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancelar.Image = global::ActualizadorSRM.Properties.Resources.cancel;
            this.btnCancelar.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCancelar.Location = new System.Drawing.Point(322, 547);
            this.btnCancelar.Name = "btnCancelar";
            this.btnCancelar.Size = new System.Drawing.Size(110, 50);
            this.btnCancelar.TabIndex = 2;
            this.btnCancelar.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnCancelar.UseVisualStyleBackColor = false;
            this.btnCancelar.Click += new System.EventHandler(this.Cancelar_Click);
            // 
            // btnActualizar
            // 
            this.btnActualizar.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(209)))), ((int)(((byte)(135)))));
            this.btnActualizar.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnActualizar.Enabled = false;
            this.btnActualizar.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnActualizar.Image = global::ActualizadorSRM.Properties.Resources.aceptar;
            this.btnActualizar.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnActualizar.Location = new System.Drawing.Point(206, 547);
            this.btnActualizar.Name = "btnActualizar";
            this.btnActualizar.Size = new System.Drawing.Size(110, 50);
            this.btnActualizar.TabIndex = 1;
            this.btnActualizar.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnActualizar.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnActualizar.UseVisualStyleBackColor = false;
            this.btnActualizar.Click += new System.EventHandler(this.Actualizar_Click);
            // 
            // lblNuevaVersion
            // 
            this.lblNuevaVersion.AutoSize = true;
            this.lblNuevaVersion.BackColor = System.Drawing.Color.Transparent;
            this.lblNuevaVersion.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNuevaVersion.ForeColor = System.Drawing.Color.Black;
            this.lblNuevaVersion.Location = new System.Drawing.Point(230, 114);
            this.lblNuevaVersion.Name = "lblNuevaVersion";
            this.lblNuevaVersion.Size = new System.Drawing.Size(0, 18);
            this.lblNuevaVersion.TabIndex = 6;
            // 
            // txtVersionActual
            // 
            this.txtVersionActual.BackColor = System.Drawing.Color.White;
            this.txtVersionActual.Enabled = false;
            this.txtVersionActual.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtVersionActual.ForeColor = System.Drawing.Color.Black;
            this.txtVersionActual.Location = new System.Drawing.Point(131, 111);
            this.txtVersionActual.Name = "txtVersionActual";
            this.txtVersionActual.Size = new System.Drawing.Size(70, 26);
            this.txtVersionActual.TabIndex = 3;
            this.txtVersionActual.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // txtNuevaVersion
            // 
            this.txtNuevaVersion.BackColor = System.Drawing.Color.White;
            this.txtNuevaVersion.Enabled = false;
            this.txtNuevaVersion.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtNuevaVersion.ForeColor = System.Drawing.Color.Black;
            this.txtNuevaVersion.Location = new System.Drawing.Point(349, 111);
            this.txtNuevaVersion.Name = "txtNuevaVersion";
            this.txtNuevaVersion.Size = new System.Drawing.Size(70, 26);
            this.txtNuevaVersion.TabIndex = 4;
            this.txtNuevaVersion.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // txtLogCambios
            // 
            this.txtLogCambios.BackColor = System.Drawing.Color.White;
            this.txtLogCambios.Location = new System.Drawing.Point(12, 275);
            this.txtLogCambios.Name = "txtLogCambios";
            this.txtLogCambios.ReadOnly = true;
            this.txtLogCambios.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.txtLogCambios.Size = new System.Drawing.Size(420, 180);
            this.txtLogCambios.TabIndex = 9;
            this.txtLogCambios.Text = "";
            // 
            // lblSpeed
            // 
            this.lblSpeed.AutoSize = true;
            this.lblSpeed.BackColor = System.Drawing.Color.Transparent;
            this.lblSpeed.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSpeed.Location = new System.Drawing.Point(371, 501);
            this.lblSpeed.Name = "lblSpeed";
            this.lblSpeed.Size = new System.Drawing.Size(0, 14);
            this.lblSpeed.TabIndex = 10;
            this.lblSpeed.Visible = false;
            // 
            // lblDescargado
            // 
            this.lblDescargado.AutoSize = true;
            this.lblDescargado.BackColor = System.Drawing.Color.Transparent;
            this.lblDescargado.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDescargado.Location = new System.Drawing.Point(260, 500);
            this.lblDescargado.Name = "lblDescargado";
            this.lblDescargado.Size = new System.Drawing.Size(0, 14);
            this.lblDescargado.TabIndex = 11;
            this.lblDescargado.Visible = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.BackgroundImage = global::ActualizadorSRM.Properties.Resources.updater_150;
            this.pictureBox1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBox1.Location = new System.Drawing.Point(12, 12);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(68, 64);
            this.pictureBox1.TabIndex = 12;
            this.pictureBox1.TabStop = false;
            // 
            // pictureBox2
            // 
            this.pictureBox2.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox2.BackgroundImage = global::ActualizadorSRM.Properties.Resources.logo_sr_movil_2020;
            this.pictureBox2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pictureBox2.Location = new System.Drawing.Point(300, 12);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(132, 64);
            this.pictureBox2.TabIndex = 13;
            this.pictureBox2.TabStop = false;
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // lblServicioyEnlace
            // 
            this.lblServicioyEnlace.AutoSize = true;
            this.lblServicioyEnlace.BackColor = System.Drawing.Color.Transparent;
            this.lblServicioyEnlace.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblServicioyEnlace.ForeColor = System.Drawing.Color.Black;
            this.lblServicioyEnlace.Location = new System.Drawing.Point(13, 86);
            this.lblServicioyEnlace.Name = "lblServicioyEnlace";
            this.lblServicioyEnlace.Size = new System.Drawing.Size(0, 19);
            this.lblServicioyEnlace.TabIndex = 14;
            // 
            // lblAplicacionAndroid
            // 
            this.lblAplicacionAndroid.AutoSize = true;
            this.lblAplicacionAndroid.BackColor = System.Drawing.Color.Transparent;
            this.lblAplicacionAndroid.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAplicacionAndroid.ForeColor = System.Drawing.Color.Black;
            this.lblAplicacionAndroid.Location = new System.Drawing.Point(13, 154);
            this.lblAplicacionAndroid.Name = "lblAplicacionAndroid";
            this.lblAplicacionAndroid.Size = new System.Drawing.Size(0, 19);
            this.lblAplicacionAndroid.TabIndex = 15;
            // 
            // lblUltimaVer
            // 
            this.lblUltimaVer.AutoSize = true;
            this.lblUltimaVer.BackColor = System.Drawing.Color.Transparent;
            this.lblUltimaVer.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblUltimaVer.ForeColor = System.Drawing.Color.Black;
            this.lblUltimaVer.Location = new System.Drawing.Point(230, 183);
            this.lblUltimaVer.Name = "lblUltimaVer";
            this.lblUltimaVer.Size = new System.Drawing.Size(0, 18);
            this.lblUltimaVer.TabIndex = 16;
            // 
            // txtUltimaApp
            // 
            this.txtUltimaApp.BackColor = System.Drawing.Color.White;
            this.txtUltimaApp.Enabled = false;
            this.txtUltimaApp.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtUltimaApp.ForeColor = System.Drawing.Color.Black;
            this.txtUltimaApp.Location = new System.Drawing.Point(347, 180);
            this.txtUltimaApp.Name = "txtUltimaApp";
            this.txtUltimaApp.Size = new System.Drawing.Size(70, 26);
            this.txtUltimaApp.TabIndex = 17;
            this.txtUltimaApp.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // txtActualApp
            // 
            this.txtActualApp.BackColor = System.Drawing.Color.White;
            this.txtActualApp.Enabled = false;
            this.txtActualApp.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtActualApp.ForeColor = System.Drawing.Color.Black;
            this.txtActualApp.Location = new System.Drawing.Point(131, 180);
            this.txtActualApp.Name = "txtActualApp";
            this.txtActualApp.Size = new System.Drawing.Size(70, 26);
            this.txtActualApp.TabIndex = 18;
            this.txtActualApp.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // lblVersionActual2
            // 
            this.lblVersionActual2.AutoSize = true;
            this.lblVersionActual2.BackColor = System.Drawing.Color.Transparent;
            this.lblVersionActual2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblVersionActual2.ForeColor = System.Drawing.Color.Black;
            this.lblVersionActual2.Location = new System.Drawing.Point(14, 183);
            this.lblVersionActual2.Name = "lblVersionActual2";
            this.lblVersionActual2.Size = new System.Drawing.Size(0, 18);
            this.lblVersionActual2.TabIndex = 19;
            // 
            // txtVersionActualDelivery
            // 
            this.txtVersionActualDelivery.BackColor = System.Drawing.Color.White;
            this.txtVersionActualDelivery.Enabled = false;
            this.txtVersionActualDelivery.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtVersionActualDelivery.ForeColor = System.Drawing.Color.Black;
            this.txtVersionActualDelivery.Location = new System.Drawing.Point(131, 248);
            this.txtVersionActualDelivery.Name = "txtVersionActualDelivery";
            this.txtVersionActualDelivery.Size = new System.Drawing.Size(70, 26);
            this.txtVersionActualDelivery.TabIndex = 23;
            this.txtVersionActualDelivery.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // lblVersionActualDelivery
            // 
            this.lblVersionActualDelivery.AutoSize = true;
            this.lblVersionActualDelivery.BackColor = System.Drawing.Color.Transparent;
            this.lblVersionActualDelivery.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblVersionActualDelivery.ForeColor = System.Drawing.Color.Black;
            this.lblVersionActualDelivery.Location = new System.Drawing.Point(14, 251);
            this.lblVersionActualDelivery.Name = "lblVersionActualDelivery";
            this.lblVersionActualDelivery.Size = new System.Drawing.Size(0, 18);
            this.lblVersionActualDelivery.TabIndex = 24;
            // 
            // txtVersionNuevaDelivery
            // 
            this.txtVersionNuevaDelivery.BackColor = System.Drawing.Color.White;
            this.txtVersionNuevaDelivery.Enabled = false;
            this.txtVersionNuevaDelivery.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtVersionNuevaDelivery.ForeColor = System.Drawing.Color.Black;
            this.txtVersionNuevaDelivery.Location = new System.Drawing.Point(347, 248);
            this.txtVersionNuevaDelivery.Name = "txtVersionNuevaDelivery";
            this.txtVersionNuevaDelivery.Size = new System.Drawing.Size(70, 26);
            this.txtVersionNuevaDelivery.TabIndex = 22;
            this.txtVersionNuevaDelivery.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // lblVersionNuevaDelivery
            // 
            this.lblVersionNuevaDelivery.AutoSize = true;
            this.lblVersionNuevaDelivery.BackColor = System.Drawing.Color.Transparent;
            this.lblVersionNuevaDelivery.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblVersionNuevaDelivery.ForeColor = System.Drawing.Color.Black;
            this.lblVersionNuevaDelivery.Location = new System.Drawing.Point(230, 251);
            this.lblVersionNuevaDelivery.Name = "lblVersionNuevaDelivery";
            this.lblVersionNuevaDelivery.Size = new System.Drawing.Size(0, 18);
            this.lblVersionNuevaDelivery.TabIndex = 21;
            // 
            // lblTituloDelivery
            // 
            this.lblTituloDelivery.AutoSize = true;
            this.lblTituloDelivery.BackColor = System.Drawing.Color.Transparent;
            this.lblTituloDelivery.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTituloDelivery.ForeColor = System.Drawing.Color.Black;
            this.lblTituloDelivery.Location = new System.Drawing.Point(13, 222);
            this.lblTituloDelivery.Name = "lblTituloDelivery";
            this.lblTituloDelivery.Size = new System.Drawing.Size(0, 19);
            this.lblTituloDelivery.TabIndex = 20;
            // 
            // imgAppAndroidAdvertencia
            // 
            this.imgAppAndroidAdvertencia.BackColor = System.Drawing.Color.Transparent;
            this.imgAppAndroidAdvertencia.BackgroundImage = global::ActualizadorSRM.Properties.Resources.communications;
            this.imgAppAndroidAdvertencia.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.imgAppAndroidAdvertencia.Location = new System.Drawing.Point(200, 181);
            this.imgAppAndroidAdvertencia.Name = "imgAppAndroidAdvertencia";
            this.imgAppAndroidAdvertencia.Size = new System.Drawing.Size(30, 24);
            this.imgAppAndroidAdvertencia.TabIndex = 26;
            this.imgAppAndroidAdvertencia.TabStop = false;
            this.imgAppAndroidAdvertencia.Visible = false;
            // 
            // imgLibDeliveryAdvertencia
            // 
            this.imgLibDeliveryAdvertencia.BackColor = System.Drawing.Color.Transparent;
            this.imgLibDeliveryAdvertencia.BackgroundImage = global::ActualizadorSRM.Properties.Resources.communications;
            this.imgLibDeliveryAdvertencia.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.imgLibDeliveryAdvertencia.Location = new System.Drawing.Point(201, 250);
            this.imgLibDeliveryAdvertencia.Name = "imgLibDeliveryAdvertencia";
            this.imgLibDeliveryAdvertencia.Size = new System.Drawing.Size(30, 24);
            this.imgLibDeliveryAdvertencia.TabIndex = 27;
            this.imgLibDeliveryAdvertencia.TabStop = false;
            this.imgLibDeliveryAdvertencia.Visible = false;
            // 
            // imgServicioEnlaceAdvertencia
            // 
            this.imgServicioEnlaceAdvertencia.BackColor = System.Drawing.Color.Transparent;
            this.imgServicioEnlaceAdvertencia.BackgroundImage = global::ActualizadorSRM.Properties.Resources.communications;
            this.imgServicioEnlaceAdvertencia.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.imgServicioEnlaceAdvertencia.Location = new System.Drawing.Point(201, 111);
            this.imgServicioEnlaceAdvertencia.Name = "imgServicioEnlaceAdvertencia";
            this.imgServicioEnlaceAdvertencia.Size = new System.Drawing.Size(30, 24);
            this.imgServicioEnlaceAdvertencia.TabIndex = 28;
            this.imgServicioEnlaceAdvertencia.TabStop = false;
            this.imgServicioEnlaceAdvertencia.Visible = false;
            // 
            // lblRev
            // 
            this.lblRev.AutoSize = true;
            this.lblRev.BackColor = System.Drawing.SystemColors.MenuBar;
            this.lblRev.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblRev.Location = new System.Drawing.Point(17, 584);
            this.lblRev.Name = "lblRev";
            this.lblRev.Size = new System.Drawing.Size(0, 13);
            this.lblRev.TabIndex = 29;
            // 
            // Principal
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::ActualizadorSRM.Properties.Resources.fondo;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(448, 609);
            this.Controls.Add(this.lblRev);
            this.Controls.Add(this.imgServicioEnlaceAdvertencia);
            this.Controls.Add(this.imgLibDeliveryAdvertencia);
            this.Controls.Add(this.imgAppAndroidAdvertencia);
            this.Controls.Add(this.txtVersionActualDelivery);
            this.Controls.Add(this.lblVersionActualDelivery);
            this.Controls.Add(this.txtVersionNuevaDelivery);
            this.Controls.Add(this.lblVersionNuevaDelivery);
            this.Controls.Add(this.lblTituloDelivery);
            this.Controls.Add(this.txtActualApp);
            this.Controls.Add(this.lblVersionActual2);
            this.Controls.Add(this.txtUltimaApp);
            this.Controls.Add(this.lblUltimaVer);
            this.Controls.Add(this.lblAplicacionAndroid);
            this.Controls.Add(this.lblServicioyEnlace);
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.lblDescargado);
            this.Controls.Add(this.lblSpeed);
            this.Controls.Add(this.txtLogCambios);
            this.Controls.Add(this.txtNuevaVersion);
            this.Controls.Add(this.txtVersionActual);
            this.Controls.Add(this.lblNuevaVersion);
            this.Controls.Add(this.btnActualizar);
            this.Controls.Add(this.btnCancelar);
            this.Controls.Add(this.lblVersionActual);
            this.Controls.Add(this.lblMensajeDescargando);
            this.Controls.Add(this.lblTituloPrincipal);
            this.Controls.Add(this.pBarActualizacion);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Principal";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Actualizador Online Servicios SRM";
            this.Load += new System.EventHandler(this.Actualizador_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgAppAndroidAdvertencia)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgLibDeliveryAdvertencia)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgServicioEnlaceAdvertencia)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.ProgressBar pBarActualizacion;
		private System.Windows.Forms.Label lblTituloPrincipal;
		private System.Windows.Forms.Label lblMensajeDescargando;
		private System.Windows.Forms.Label lblVersionActual;
		private System.Windows.Forms.Button btnCancelar;
		private System.Windows.Forms.Button btnActualizar;
		private System.Windows.Forms.Label lblNuevaVersion;
		private System.Windows.Forms.TextBox txtVersionActual;
		private System.Windows.Forms.TextBox txtNuevaVersion;
		private System.Windows.Forms.RichTextBox txtLogCambios;
		private System.Windows.Forms.Label lblSpeed;
		private System.Windows.Forms.Label lblDescargado;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.PictureBox pictureBox2;
		private System.Windows.Forms.Timer timer1;
		private System.Windows.Forms.Label lblServicioyEnlace;
		private System.Windows.Forms.Label lblAplicacionAndroid;
		private System.Windows.Forms.Label lblUltimaVer;
		private System.Windows.Forms.TextBox txtUltimaApp;
		private System.Windows.Forms.TextBox txtActualApp;
		private System.Windows.Forms.Label lblVersionActual2;
		private System.Windows.Forms.TextBox txtVersionActualDelivery;
		private System.Windows.Forms.Label lblVersionActualDelivery;
		private System.Windows.Forms.TextBox txtVersionNuevaDelivery;
		private System.Windows.Forms.Label lblVersionNuevaDelivery;
		private System.Windows.Forms.Label lblTituloDelivery;
		private System.Windows.Forms.PictureBox imgAppAndroidAdvertencia;
		private System.Windows.Forms.PictureBox imgLibDeliveryAdvertencia;
		private System.Windows.Forms.PictureBox imgServicioEnlaceAdvertencia;
		private System.Windows.Forms.Label lblRev;
	}
}

#pragma warning restore 1591

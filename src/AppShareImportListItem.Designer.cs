namespace AppShareImportListItem
{
    partial class AppShareImportListItem
    {
        /// <summary>
        /// Variable del diseñador requerida.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Limpiar los recursos que se estén usando.
        /// </summary>
        /// <param name="disposing">true si los recursos administrados se deben eliminar; false en caso contrario, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Código generado por el Diseñador de Windows Forms

        /// <summary>
        /// Método necesario para admitir el Diseñador. No se puede modificar
        /// el contenido de este método con el editor de código.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblTituloBiblioteca = new System.Windows.Forms.Label();
            this.lblTituloLogErrores = new System.Windows.Forms.Label();
            this.lblRutaErrores = new System.Windows.Forms.LinkLabel();
            this.lblRutaArchivos = new System.Windows.Forms.LinkLabel();
            this.cboxUnidad = new System.Windows.Forms.ComboBox();
            this.lblTituloUnidad = new System.Windows.Forms.Label();
            this.lblErrorApp = new System.Windows.Forms.TextBox();
            this.lblListEjemplo = new System.Windows.Forms.Label();
            this.cbListOrigen = new System.Windows.Forms.ComboBox();
            this.lblListOrigen = new System.Windows.Forms.Label();
            this.grpBoxOrigen = new System.Windows.Forms.GroupBox();
            this.grpBoxCargandoOrigen = new System.Windows.Forms.GroupBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.label2 = new System.Windows.Forms.Label();
            this.lblCredencialesOrigen = new System.Windows.Forms.Label();
            this.lblSiteSearchError = new System.Windows.Forms.Label();
            this.txturlSiteSearch = new System.Windows.Forms.TextBox();
            this.lblSiteSearchExample = new System.Windows.Forms.Label();
            this.lblExamplePasswordSiteSearch = new System.Windows.Forms.Label();
            this.lblExampleUserSiteSearch = new System.Windows.Forms.Label();
            this.txtPasswordSiteSearch = new System.Windows.Forms.TextBox();
            this.txtUserSiteSearch = new System.Windows.Forms.TextBox();
            this.btnConectSiteSearch = new System.Windows.Forms.Button();
            this.lblOrigen = new System.Windows.Forms.Label();
            this.lblTitulo = new System.Windows.Forms.Label();
            this.btnExpotarPlantillaList = new System.Windows.Forms.Button();
            this.pboxMigrarLogo = new System.Windows.Forms.PictureBox();
            this.btnImportarPlantillaList = new System.Windows.Forms.Button();
            this.grpBoxDescargar = new System.Windows.Forms.GroupBox();
            this.pboxMigrar = new System.Windows.Forms.PictureBox();
            this.lblInfoDescarga = new System.Windows.Forms.Label();
            this.grpBoxOrigen.SuspendLayout();
            this.grpBoxCargandoOrigen.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pboxMigrarLogo)).BeginInit();
            this.grpBoxDescargar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pboxMigrar)).BeginInit();
            this.SuspendLayout();
            // 
            // lblTituloBiblioteca
            // 
            this.lblTituloBiblioteca.AutoSize = true;
            this.lblTituloBiblioteca.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.lblTituloBiblioteca.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblTituloBiblioteca.Location = new System.Drawing.Point(9, 403);
            this.lblTituloBiblioteca.Name = "lblTituloBiblioteca";
            this.lblTituloBiblioteca.Size = new System.Drawing.Size(16, 13);
            this.lblTituloBiblioteca.TabIndex = 109;
            this.lblTituloBiblioteca.Text = "...";
            // 
            // lblTituloLogErrores
            // 
            this.lblTituloLogErrores.AutoSize = true;
            this.lblTituloLogErrores.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.lblTituloLogErrores.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblTituloLogErrores.Location = new System.Drawing.Point(9, 431);
            this.lblTituloLogErrores.Name = "lblTituloLogErrores";
            this.lblTituloLogErrores.Size = new System.Drawing.Size(104, 13);
            this.lblTituloLogErrores.TabIndex = 108;
            this.lblTituloLogErrores.Text = "Consulte log Errores:";
            // 
            // lblRutaErrores
            // 
            this.lblRutaErrores.AutoSize = true;
            this.lblRutaErrores.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblRutaErrores.Location = new System.Drawing.Point(147, 431);
            this.lblRutaErrores.Name = "lblRutaErrores";
            this.lblRutaErrores.Size = new System.Drawing.Size(13, 13);
            this.lblRutaErrores.TabIndex = 107;
            this.lblRutaErrores.TabStop = true;
            this.lblRutaErrores.Text = "..";
            this.lblRutaErrores.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblRutaErrores_LinkClicked);
            // 
            // lblRutaArchivos
            // 
            this.lblRutaArchivos.AutoSize = true;
            this.lblRutaArchivos.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblRutaArchivos.Location = new System.Drawing.Point(147, 407);
            this.lblRutaArchivos.Name = "lblRutaArchivos";
            this.lblRutaArchivos.Size = new System.Drawing.Size(13, 13);
            this.lblRutaArchivos.TabIndex = 106;
            this.lblRutaArchivos.TabStop = true;
            this.lblRutaArchivos.Text = "..";
            this.lblRutaArchivos.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblRutaArchivos_LinkClicked);
            // 
            // cboxUnidad
            // 
            this.cboxUnidad.FormattingEnabled = true;
            this.cboxUnidad.Location = new System.Drawing.Point(150, 319);
            this.cboxUnidad.Name = "cboxUnidad";
            this.cboxUnidad.Size = new System.Drawing.Size(114, 21);
            this.cboxUnidad.TabIndex = 105;
            this.cboxUnidad.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cboxUnidad_KeyPress);
            // 
            // lblTituloUnidad
            // 
            this.lblTituloUnidad.AutoSize = true;
            this.lblTituloUnidad.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblTituloUnidad.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblTituloUnidad.Location = new System.Drawing.Point(9, 319);
            this.lblTituloUnidad.Name = "lblTituloUnidad";
            this.lblTituloUnidad.Size = new System.Drawing.Size(95, 13);
            this.lblTituloUnidad.TabIndex = 104;
            this.lblTituloUnidad.Text = "Opción Unidad:";
            // 
            // lblErrorApp
            // 
            this.lblErrorApp.BackColor = System.Drawing.SystemColors.Menu;
            this.lblErrorApp.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lblErrorApp.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblErrorApp.Location = new System.Drawing.Point(16, 344);
            this.lblErrorApp.Multiline = true;
            this.lblErrorApp.Name = "lblErrorApp";
            this.lblErrorApp.ReadOnly = true;
            this.lblErrorApp.Size = new System.Drawing.Size(582, 60);
            this.lblErrorApp.TabIndex = 99;
            this.lblErrorApp.Text = "...";
            // 
            // lblListEjemplo
            // 
            this.lblListEjemplo.AutoSize = true;
            this.lblListEjemplo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.lblListEjemplo.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblListEjemplo.Location = new System.Drawing.Point(151, 295);
            this.lblListEjemplo.Name = "lblListEjemplo";
            this.lblListEjemplo.Size = new System.Drawing.Size(115, 13);
            this.lblListEjemplo.TabIndex = 98;
            this.lblListEjemplo.Text = "Example: Nombre Lista";
            // 
            // cbListOrigen
            // 
            this.cbListOrigen.FormattingEnabled = true;
            this.cbListOrigen.Location = new System.Drawing.Point(152, 271);
            this.cbListOrigen.Name = "cbListOrigen";
            this.cbListOrigen.Size = new System.Drawing.Size(442, 21);
            this.cbListOrigen.TabIndex = 97;
            this.cbListOrigen.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cbListOrigen_KeyDown);
            this.cbListOrigen.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cbListOrigen_KeyPress);
            // 
            // lblListOrigen
            // 
            this.lblListOrigen.AutoSize = true;
            this.lblListOrigen.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblListOrigen.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblListOrigen.Location = new System.Drawing.Point(13, 274);
            this.lblListOrigen.Name = "lblListOrigen";
            this.lblListOrigen.Size = new System.Drawing.Size(38, 13);
            this.lblListOrigen.TabIndex = 96;
            this.lblListOrigen.Text = "Lista:";
            // 
            // grpBoxOrigen
            // 
            this.grpBoxOrigen.Controls.Add(this.grpBoxCargandoOrigen);
            this.grpBoxOrigen.Controls.Add(this.lblCredencialesOrigen);
            this.grpBoxOrigen.Controls.Add(this.lblSiteSearchError);
            this.grpBoxOrigen.Controls.Add(this.txturlSiteSearch);
            this.grpBoxOrigen.Controls.Add(this.lblSiteSearchExample);
            this.grpBoxOrigen.Controls.Add(this.lblExamplePasswordSiteSearch);
            this.grpBoxOrigen.Controls.Add(this.lblExampleUserSiteSearch);
            this.grpBoxOrigen.Controls.Add(this.txtPasswordSiteSearch);
            this.grpBoxOrigen.Controls.Add(this.txtUserSiteSearch);
            this.grpBoxOrigen.Controls.Add(this.btnConectSiteSearch);
            this.grpBoxOrigen.Controls.Add(this.lblOrigen);
            this.grpBoxOrigen.Location = new System.Drawing.Point(16, 73);
            this.grpBoxOrigen.Name = "grpBoxOrigen";
            this.grpBoxOrigen.Size = new System.Drawing.Size(578, 192);
            this.grpBoxOrigen.TabIndex = 95;
            this.grpBoxOrigen.TabStop = false;
            // 
            // grpBoxCargandoOrigen
            // 
            this.grpBoxCargandoOrigen.BackColor = System.Drawing.Color.Transparent;
            this.grpBoxCargandoOrigen.Controls.Add(this.pictureBox2);
            this.grpBoxCargandoOrigen.Controls.Add(this.label2);
            this.grpBoxCargandoOrigen.Location = new System.Drawing.Point(16, 71);
            this.grpBoxCargandoOrigen.Name = "grpBoxCargandoOrigen";
            this.grpBoxCargandoOrigen.Size = new System.Drawing.Size(556, 84);
            this.grpBoxCargandoOrigen.TabIndex = 56;
            this.grpBoxCargandoOrigen.TabStop = false;
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = global::AppShareImportListItem.Properties.Resources.cargandoapp;
            this.pictureBox2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.pictureBox2.Location = new System.Drawing.Point(30, 19);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(48, 48);
            this.pictureBox2.TabIndex = 1;
            this.pictureBox2.TabStop = false;
            this.pictureBox2.WaitOnLoad = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 13F, System.Drawing.FontStyle.Bold);
            this.label2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label2.Location = new System.Drawing.Point(116, 31);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(213, 22);
            this.label2.TabIndex = 0;
            this.label2.Text = "Conectando................";
            // 
            // lblCredencialesOrigen
            // 
            this.lblCredencialesOrigen.AutoSize = true;
            this.lblCredencialesOrigen.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblCredencialesOrigen.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblCredencialesOrigen.Location = new System.Drawing.Point(13, 71);
            this.lblCredencialesOrigen.Name = "lblCredencialesOrigen";
            this.lblCredencialesOrigen.Size = new System.Drawing.Size(80, 13);
            this.lblCredencialesOrigen.TabIndex = 53;
            this.lblCredencialesOrigen.Text = "Credenciales";
            // 
            // lblSiteSearchError
            // 
            this.lblSiteSearchError.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblSiteSearchError.Location = new System.Drawing.Point(13, 163);
            this.lblSiteSearchError.Name = "lblSiteSearchError";
            this.lblSiteSearchError.Size = new System.Drawing.Size(557, 26);
            this.lblSiteSearchError.TabIndex = 52;
            this.lblSiteSearchError.Text = "lblSiteSearchError";
            // 
            // txturlSiteSearch
            // 
            this.txturlSiteSearch.Location = new System.Drawing.Point(13, 30);
            this.txturlSiteSearch.Name = "txturlSiteSearch";
            this.txturlSiteSearch.Size = new System.Drawing.Size(559, 20);
            this.txturlSiteSearch.TabIndex = 51;
            // 
            // lblSiteSearchExample
            // 
            this.lblSiteSearchExample.AutoSize = true;
            this.lblSiteSearchExample.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.lblSiteSearchExample.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblSiteSearchExample.Location = new System.Drawing.Point(13, 53);
            this.lblSiteSearchExample.Name = "lblSiteSearchExample";
            this.lblSiteSearchExample.Size = new System.Drawing.Size(102, 13);
            this.lblSiteSearchExample.TabIndex = 50;
            this.lblSiteSearchExample.Text = "Ejemplo: htttp://Site";
            // 
            // lblExamplePasswordSiteSearch
            // 
            this.lblExamplePasswordSiteSearch.AutoSize = true;
            this.lblExamplePasswordSiteSearch.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblExamplePasswordSiteSearch.Location = new System.Drawing.Point(325, 110);
            this.lblExamplePasswordSiteSearch.Name = "lblExamplePasswordSiteSearch";
            this.lblExamplePasswordSiteSearch.Size = new System.Drawing.Size(96, 13);
            this.lblExamplePasswordSiteSearch.TabIndex = 49;
            this.lblExamplePasswordSiteSearch.Text = "Ejemplo: Password";
            // 
            // lblExampleUserSiteSearch
            // 
            this.lblExampleUserSiteSearch.AutoSize = true;
            this.lblExampleUserSiteSearch.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblExampleUserSiteSearch.Location = new System.Drawing.Point(11, 110);
            this.lblExampleUserSiteSearch.Name = "lblExampleUserSiteSearch";
            this.lblExampleUserSiteSearch.Size = new System.Drawing.Size(109, 13);
            this.lblExampleUserSiteSearch.TabIndex = 48;
            this.lblExampleUserSiteSearch.Text = "Ejemplo: domain\\user";
            // 
            // txtPasswordSiteSearch
            // 
            this.txtPasswordSiteSearch.Location = new System.Drawing.Point(327, 88);
            this.txtPasswordSiteSearch.Name = "txtPasswordSiteSearch";
            this.txtPasswordSiteSearch.PasswordChar = '*';
            this.txtPasswordSiteSearch.Size = new System.Drawing.Size(245, 20);
            this.txtPasswordSiteSearch.TabIndex = 47;
            // 
            // txtUserSiteSearch
            // 
            this.txtUserSiteSearch.Location = new System.Drawing.Point(13, 87);
            this.txtUserSiteSearch.Name = "txtUserSiteSearch";
            this.txtUserSiteSearch.Size = new System.Drawing.Size(308, 20);
            this.txtUserSiteSearch.TabIndex = 46;
            // 
            // btnConectSiteSearch
            // 
            this.btnConectSiteSearch.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnConectSiteSearch.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnConectSiteSearch.Location = new System.Drawing.Point(247, 127);
            this.btnConectSiteSearch.Name = "btnConectSiteSearch";
            this.btnConectSiteSearch.Size = new System.Drawing.Size(74, 23);
            this.btnConectSiteSearch.TabIndex = 45;
            this.btnConectSiteSearch.Text = "Conect";
            this.btnConectSiteSearch.UseVisualStyleBackColor = true;
            this.btnConectSiteSearch.Click += new System.EventHandler(this.btnConectSiteSearch_Click);
            // 
            // lblOrigen
            // 
            this.lblOrigen.AutoSize = true;
            this.lblOrigen.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblOrigen.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblOrigen.Location = new System.Drawing.Point(10, 14);
            this.lblOrigen.Name = "lblOrigen";
            this.lblOrigen.Size = new System.Drawing.Size(73, 13);
            this.lblOrigen.TabIndex = 44;
            this.lblOrigen.Text = "Sitio Origen";
            // 
            // lblTitulo
            // 
            this.lblTitulo.AutoSize = true;
            this.lblTitulo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblTitulo.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblTitulo.Location = new System.Drawing.Point(123, 27);
            this.lblTitulo.Name = "lblTitulo";
            this.lblTitulo.Size = new System.Drawing.Size(300, 13);
            this.lblTitulo.TabIndex = 94;
            this.lblTitulo.Text = "Permite importar los datos a una lista de SharePoint";
            // 
            // btnExpotarPlantillaList
            // 
            this.btnExpotarPlantillaList.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnExpotarPlantillaList.Location = new System.Drawing.Point(176, 500);
            this.btnExpotarPlantillaList.Name = "btnExpotarPlantillaList";
            this.btnExpotarPlantillaList.Size = new System.Drawing.Size(107, 23);
            this.btnExpotarPlantillaList.TabIndex = 110;
            this.btnExpotarPlantillaList.Text = "Exportar Plantilla";
            this.btnExpotarPlantillaList.UseVisualStyleBackColor = true;
            this.btnExpotarPlantillaList.Click += new System.EventHandler(this.btnExpotarPlantillaList_Click);
            // 
            // pboxMigrarLogo
            // 
            this.pboxMigrarLogo.Image = global::AppShareImportListItem.Properties.Resources.logo;
            this.pboxMigrarLogo.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.pboxMigrarLogo.Location = new System.Drawing.Point(12, 12);
            this.pboxMigrarLogo.Name = "pboxMigrarLogo";
            this.pboxMigrarLogo.Size = new System.Drawing.Size(105, 57);
            this.pboxMigrarLogo.TabIndex = 93;
            this.pboxMigrarLogo.TabStop = false;
            // 
            // btnImportarPlantillaList
            // 
            this.btnImportarPlantillaList.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnImportarPlantillaList.Location = new System.Drawing.Point(344, 500);
            this.btnImportarPlantillaList.Name = "btnImportarPlantillaList";
            this.btnImportarPlantillaList.Size = new System.Drawing.Size(106, 23);
            this.btnImportarPlantillaList.TabIndex = 112;
            this.btnImportarPlantillaList.Text = "Importar Información";
            this.btnImportarPlantillaList.UseVisualStyleBackColor = true;
            this.btnImportarPlantillaList.Click += new System.EventHandler(this.btnImportarPlantillaList_Click);
            // 
            // grpBoxDescargar
            // 
            this.grpBoxDescargar.BackColor = System.Drawing.Color.Transparent;
            this.grpBoxDescargar.Controls.Add(this.pboxMigrar);
            this.grpBoxDescargar.Controls.Add(this.lblInfoDescarga);
            this.grpBoxDescargar.Location = new System.Drawing.Point(108, 453);
            this.grpBoxDescargar.Name = "grpBoxDescargar";
            this.grpBoxDescargar.Size = new System.Drawing.Size(428, 70);
            this.grpBoxDescargar.TabIndex = 113;
            this.grpBoxDescargar.TabStop = false;
            // 
            // pboxMigrar
            // 
            this.pboxMigrar.Image = global::AppShareImportListItem.Properties.Resources.cargandoapp1;
            this.pboxMigrar.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.pboxMigrar.Location = new System.Drawing.Point(6, 18);
            this.pboxMigrar.Name = "pboxMigrar";
            this.pboxMigrar.Size = new System.Drawing.Size(48, 48);
            this.pboxMigrar.TabIndex = 1;
            this.pboxMigrar.TabStop = false;
            this.pboxMigrar.WaitOnLoad = true;
            // 
            // lblInfoDescarga
            // 
            this.lblInfoDescarga.AutoSize = true;
            this.lblInfoDescarga.Font = new System.Drawing.Font("Microsoft Sans Serif", 13F, System.Drawing.FontStyle.Bold);
            this.lblInfoDescarga.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblInfoDescarga.Location = new System.Drawing.Point(53, 31);
            this.lblInfoDescarga.Name = "lblInfoDescarga";
            this.lblInfoDescarga.Size = new System.Drawing.Size(22, 22);
            this.lblInfoDescarga.TabIndex = 0;
            this.lblInfoDescarga.Text = "..";
            // 
            // AppShareImportListItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(617, 535);
            this.Controls.Add(this.grpBoxDescargar);
            this.Controls.Add(this.btnImportarPlantillaList);
            this.Controls.Add(this.btnExpotarPlantillaList);
            this.Controls.Add(this.lblTituloBiblioteca);
            this.Controls.Add(this.lblTituloLogErrores);
            this.Controls.Add(this.lblRutaErrores);
            this.Controls.Add(this.lblRutaArchivos);
            this.Controls.Add(this.cboxUnidad);
            this.Controls.Add(this.lblTituloUnidad);
            this.Controls.Add(this.lblErrorApp);
            this.Controls.Add(this.lblListEjemplo);
            this.Controls.Add(this.cbListOrigen);
            this.Controls.Add(this.lblListOrigen);
            this.Controls.Add(this.grpBoxOrigen);
            this.Controls.Add(this.lblTitulo);
            this.Controls.Add(this.pboxMigrarLogo);
            this.Name = "AppShareImportListItem";
            this.Text = "Importar información a  una lista";
            this.Load += new System.EventHandler(this.AppShareImportListItem_Load);
            this.grpBoxOrigen.ResumeLayout(false);
            this.grpBoxOrigen.PerformLayout();
            this.grpBoxCargandoOrigen.ResumeLayout(false);
            this.grpBoxCargandoOrigen.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pboxMigrarLogo)).EndInit();
            this.grpBoxDescargar.ResumeLayout(false);
            this.grpBoxDescargar.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pboxMigrar)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblTituloBiblioteca;
        private System.Windows.Forms.Label lblTituloLogErrores;
        private System.Windows.Forms.LinkLabel lblRutaErrores;
        private System.Windows.Forms.LinkLabel lblRutaArchivos;
        private System.Windows.Forms.ComboBox cboxUnidad;
        private System.Windows.Forms.Label lblTituloUnidad;
        private System.Windows.Forms.TextBox lblErrorApp;
        private System.Windows.Forms.Label lblListEjemplo;
        private System.Windows.Forms.ComboBox cbListOrigen;
        private System.Windows.Forms.Label lblListOrigen;
        private System.Windows.Forms.GroupBox grpBoxOrigen;
        private System.Windows.Forms.GroupBox grpBoxCargandoOrigen;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lblCredencialesOrigen;
        private System.Windows.Forms.Label lblSiteSearchError;
        private System.Windows.Forms.TextBox txturlSiteSearch;
        private System.Windows.Forms.Label lblSiteSearchExample;
        private System.Windows.Forms.Label lblExamplePasswordSiteSearch;
        private System.Windows.Forms.Label lblExampleUserSiteSearch;
        private System.Windows.Forms.TextBox txtPasswordSiteSearch;
        private System.Windows.Forms.TextBox txtUserSiteSearch;
        private System.Windows.Forms.Button btnConectSiteSearch;
        private System.Windows.Forms.Label lblOrigen;
        private System.Windows.Forms.Label lblTitulo;
        private System.Windows.Forms.PictureBox pboxMigrarLogo;
        private System.Windows.Forms.Button btnExpotarPlantillaList;
        private System.Windows.Forms.Button btnImportarPlantillaList;
        private System.Windows.Forms.GroupBox grpBoxDescargar;
        private System.Windows.Forms.PictureBox pboxMigrar;
        private System.Windows.Forms.Label lblInfoDescarga;
    }
}

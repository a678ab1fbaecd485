namespace LEDDA_HAD
{
    partial class frmTraitement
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

        #region Code généré par le Concepteur Windows Form

        private void InitializeComponent()
        {
            this.lblFiness = new System.Windows.Forms.Label();
            this.txtFiness = new System.Windows.Forms.TextBox();
            this.lblAnnee = new System.Windows.Forms.Label();
            this.numAnnee = new System.Windows.Forms.NumericUpDown();
            this.lblPeriode = new System.Windows.Forms.Label();
            this.numPeriode = new System.Windows.Forms.NumericUpDown();
            this.lblStatut = new System.Windows.Forms.Label();
            this.cboStatut = new System.Windows.Forms.ComboBox();
            this.lblTirage = new System.Windows.Forms.Label();
            this.numTirage = new System.Windows.Forms.NumericUpDown();
            this.lblRepArchive = new System.Windows.Forms.Label();
            this.txtRepArchive = new System.Windows.Forms.TextBox();
            this.btnRepArchive = new System.Windows.Forms.Button();
            this.grpResultat = new System.Windows.Forms.GroupBox();
            this.lblNbSejour = new System.Windows.Forms.Label();
            this.lblNbSejourValeur = new System.Windows.Forms.Label();
            this.lblNbSequence = new System.Windows.Forms.Label();
            this.lblNbSequenceValeur = new System.Windows.Forms.Label();
            this.btnTirage = new System.Windows.Forms.Button();
            this.btnParametrage = new System.Windows.Forms.Button();
            this.btnQuitter = new System.Windows.Forms.Button();
            this.fbdRepertoire = new System.Windows.Forms.FolderBrowserDialog();
            ((System.ComponentModel.ISupportInitialize)(this.numAnnee)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPeriode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numTirage)).BeginInit();
            this.grpResultat.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblFiness
            // 
            this.lblFiness.AutoSize = true;
            this.lblFiness.Location = new System.Drawing.Point(12, 18);
            this.lblFiness.Name = "lblFiness";
            this.lblFiness.Text = "N° FINESS";
            // 
            // txtFiness
            // 
            this.txtFiness.Location = new System.Drawing.Point(200, 15);
            this.txtFiness.MaxLength = 9;
            this.txtFiness.Name = "txtFiness";
            this.txtFiness.Size = new System.Drawing.Size(120, 20);
            this.txtFiness.TabIndex = 0;
            // 
            // lblAnnee
            // 
            this.lblAnnee.AutoSize = true;
            this.lblAnnee.Location = new System.Drawing.Point(12, 48);
            this.lblAnnee.Name = "lblAnnee";
            this.lblAnnee.Text = "Année";
            // 
            // numAnnee
            // 
            this.numAnnee.Location = new System.Drawing.Point(200, 45);
            this.numAnnee.Maximum = new decimal(new int[] { 2100, 0, 0, 0 });
            this.numAnnee.Minimum = new decimal(new int[] { 2000, 0, 0, 0 });
            this.numAnnee.Name = "numAnnee";
            this.numAnnee.Size = new System.Drawing.Size(120, 20);
            this.numAnnee.TabIndex = 1;
            this.numAnnee.Value = new decimal(new int[] { 2024, 0, 0, 0 });
            // 
            // lblPeriode
            // 
            this.lblPeriode.AutoSize = true;
            this.lblPeriode.Location = new System.Drawing.Point(12, 78);
            this.lblPeriode.Name = "lblPeriode";
            this.lblPeriode.Text = "Période";
            // 
            // numPeriode
            // 
            this.numPeriode.Location = new System.Drawing.Point(200, 75);
            this.numPeriode.Maximum = new decimal(new int[] { 12, 0, 0, 0 });
            this.numPeriode.Name = "numPeriode";
            this.numPeriode.Size = new System.Drawing.Size(120, 20);
            this.numPeriode.TabIndex = 2;
            this.numPeriode.Value = new decimal(new int[] { 12, 0, 0, 0 });
            // 
            // lblStatut
            // 
            this.lblStatut.AutoSize = true;
            this.lblStatut.Location = new System.Drawing.Point(12, 108);
            this.lblStatut.Name = "lblStatut";
            this.lblStatut.Text = "Statut de l\'établissement";
            // 
            // cboStatut
            // 
            this.cboStatut.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboStatut.Items.AddRange(new object[] { "dgf", "oqn" });
            this.cboStatut.Location = new System.Drawing.Point(200, 105);
            this.cboStatut.Name = "cboStatut";
            this.cboStatut.Size = new System.Drawing.Size(120, 21);
            this.cboStatut.TabIndex = 3;
            this.cboStatut.SelectedIndex = 0;
            // 
            // lblTirage
            // 
            this.lblTirage.AutoSize = true;
            this.lblTirage.Location = new System.Drawing.Point(12, 138);
            this.lblTirage.Name = "lblTirage";
            this.lblTirage.Text = "Pourcentage de journées à tirer";
            // 
            // numTirage
            // 
            this.numTirage.Location = new System.Drawing.Point(200, 135);
            this.numTirage.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numTirage.Name = "numTirage";
            this.numTirage.Size = new System.Drawing.Size(120, 20);
            this.numTirage.TabIndex = 4;
            this.numTirage.Value = new decimal(new int[] { 10, 0, 0, 0 });
            // 
            // lblRepArchive
            // 
            this.lblRepArchive.AutoSize = true;
            this.lblRepArchive.Location = new System.Drawing.Point(12, 172);
            this.lblRepArchive.Name = "lblRepArchive";
            this.lblRepArchive.Text = "Répertoire des archives PMSI";
            // 
            // txtRepArchive
            // 
            this.txtRepArchive.Location = new System.Drawing.Point(200, 169);
            this.txtRepArchive.Name = "txtRepArchive";
            this.txtRepArchive.ReadOnly = true;
            this.txtRepArchive.Size = new System.Drawing.Size(380, 20);
            this.txtRepArchive.TabIndex = 5;
            // 
            // btnRepArchive
            // 
            this.btnRepArchive.Image = Quatevia.LeddaHad.Properties.Resources.folder_view;
            this.btnRepArchive.Location = new System.Drawing.Point(586, 162);
            this.btnRepArchive.Name = "btnRepArchive";
            this.btnRepArchive.Size = new System.Drawing.Size(31, 34);
            this.btnRepArchive.TabIndex = 6;
            this.btnRepArchive.UseVisualStyleBackColor = true;
            this.btnRepArchive.Click += new System.EventHandler(this.btnRepArchive_Click);
            // 
            // grpResultat
            // 
            this.grpResultat.Controls.Add(this.lblNbSejour);
            this.grpResultat.Controls.Add(this.lblNbSejourValeur);
            this.grpResultat.Controls.Add(this.lblNbSequence);
            this.grpResultat.Controls.Add(this.lblNbSequenceValeur);
            this.grpResultat.Location = new System.Drawing.Point(12, 210);
            this.grpResultat.Name = "grpResultat";
            this.grpResultat.Size = new System.Drawing.Size(605, 75);
            this.grpResultat.TabStop = false;
            this.grpResultat.Text = "Résultat du tirage";
            // 
            // lblNbSejour
            // 
            this.lblNbSejour.AutoSize = true;
            this.lblNbSejour.Location = new System.Drawing.Point(10, 22);
            this.lblNbSejour.Name = "lblNbSejour";
            this.lblNbSejour.Text = "Séjours tirés";
            // 
            // lblNbSejourValeur
            // 
            this.lblNbSejourValeur.AutoSize = true;
            this.lblNbSejourValeur.Location = new System.Drawing.Point(188, 22);
            this.lblNbSejourValeur.Name = "lblNbSejourValeur";
            this.lblNbSejourValeur.Text = "-";
            // 
            // lblNbSequence
            // 
            this.lblNbSequence.AutoSize = true;
            this.lblNbSequence.Location = new System.Drawing.Point(10, 47);
            this.lblNbSequence.Name = "lblNbSequence";
            this.lblNbSequence.Text = "Séquences contrôlées";
            // 
            // lblNbSequenceValeur
            // 
            this.lblNbSequenceValeur.AutoSize = true;
            this.lblNbSequenceValeur.Location = new System.Drawing.Point(188, 47);
            this.lblNbSequenceValeur.Name = "lblNbSequenceValeur";
            this.lblNbSequenceValeur.Text = "-";
            // 
            // btnTirage
            // 
            this.btnTirage.Location = new System.Drawing.Point(372, 300);
            this.btnTirage.Name = "btnTirage";
            this.btnTirage.Size = new System.Drawing.Size(110, 23);
            this.btnTirage.TabIndex = 7;
            this.btnTirage.Text = "&Lancer le tirage";
            this.btnTirage.UseVisualStyleBackColor = true;
            this.btnTirage.Click += new System.EventHandler(this.btnTirage_Click);
            // 
            // btnParametrage
            // 
            this.btnParametrage.Location = new System.Drawing.Point(12, 300);
            this.btnParametrage.Name = "btnParametrage";
            this.btnParametrage.Size = new System.Drawing.Size(110, 23);
            this.btnParametrage.TabIndex = 9;
            this.btnParametrage.Text = "&Paramétrage";
            this.btnParametrage.UseVisualStyleBackColor = true;
            this.btnParametrage.Click += new System.EventHandler(this.btnParametrage_Click);
            // 
            // btnQuitter
            // 
            this.btnQuitter.Location = new System.Drawing.Point(497, 300);
            this.btnQuitter.Name = "btnQuitter";
            this.btnQuitter.Size = new System.Drawing.Size(120, 23);
            this.btnQuitter.TabIndex = 8;
            this.btnQuitter.Text = "&Quitter";
            this.btnQuitter.UseVisualStyleBackColor = true;
            this.btnQuitter.Click += new System.EventHandler(this.btnQuitter_Click);
            // 
            // frmTraitement
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(632, 338);
            this.Controls.Add(this.lblFiness);
            this.Controls.Add(this.txtFiness);
            this.Controls.Add(this.lblAnnee);
            this.Controls.Add(this.numAnnee);
            this.Controls.Add(this.lblPeriode);
            this.Controls.Add(this.numPeriode);
            this.Controls.Add(this.lblStatut);
            this.Controls.Add(this.cboStatut);
            this.Controls.Add(this.lblTirage);
            this.Controls.Add(this.numTirage);
            this.Controls.Add(this.lblRepArchive);
            this.Controls.Add(this.txtRepArchive);
            this.Controls.Add(this.btnRepArchive);
            this.Controls.Add(this.grpResultat);
            this.Controls.Add(this.btnTirage);
            this.Controls.Add(this.btnParametrage);
            this.Controls.Add(this.btnQuitter);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "frmTraitement";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "LEDDA HAD - Tirage au sort des séjours";
            ((System.ComponentModel.ISupportInitialize)(this.numAnnee)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPeriode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numTirage)).EndInit();
            this.grpResultat.ResumeLayout(false);
            this.grpResultat.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblFiness;
        private System.Windows.Forms.TextBox txtFiness;
        private System.Windows.Forms.Label lblAnnee;
        private System.Windows.Forms.NumericUpDown numAnnee;
        private System.Windows.Forms.Label lblPeriode;
        private System.Windows.Forms.NumericUpDown numPeriode;
        private System.Windows.Forms.Label lblStatut;
        private System.Windows.Forms.ComboBox cboStatut;
        private System.Windows.Forms.Label lblTirage;
        private System.Windows.Forms.NumericUpDown numTirage;
        private System.Windows.Forms.Label lblRepArchive;
        private System.Windows.Forms.TextBox txtRepArchive;
        private System.Windows.Forms.Button btnRepArchive;
        private System.Windows.Forms.GroupBox grpResultat;
        private System.Windows.Forms.Label lblNbSejour;
        private System.Windows.Forms.Label lblNbSejourValeur;
        private System.Windows.Forms.Label lblNbSequence;
        private System.Windows.Forms.Label lblNbSequenceValeur;
        private System.Windows.Forms.Button btnTirage;
        private System.Windows.Forms.Button btnParametrage;
        private System.Windows.Forms.Button btnQuitter;
        private System.Windows.Forms.FolderBrowserDialog fbdRepertoire;
    }
}

/*
 * Shows a report page in an embedded browser and lets the user print it or export a
 * caller-supplied DataSet to CSV or XML. The caller must set RepertoireTravail, DataSetXml and
 * NomDataTable before the form is shown, because the Load handler reads the working directory and
 * the export handlers read the dataset and table name. The displayed page is a fixed HTML file
 * found under the working directory, not something built from the dataset. Printing goes through
 * the browser's own print dialog, and both exports share one save dialog.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.IO;
using System.Text;
using Quatevia.LeddaHad.Properties;
using Quatevia.LeddaHad.Common;

namespace LEDDA_HAD
{
    /// <summary>
    /// Classe affichant les rapports
    /// </summary>
    public class frmReportView : Form
    {
        #region attributs
        /// <summary>
        /// le répertoire de travail
        /// </summary>
        private string _repertoireTravail;
        /// <summary>
        /// attribut du dataset
        /// </summary>
        private DataSet _datasetXml;
        /// <summary>
        /// le nom de la table
        /// </summary>
        private string _nomdataTable;
        #endregion  attributs

        #region controles
        private System.ComponentModel.IContainer components;
        private ToolStrip toolStrip1;
        private SaveFileDialog sfdEnregistrer;
        private ToolStripSplitButton btnExporter;
        private ToolStripMenuItem mniCsv;
        private ToolStripMenuItem mniXml;
        private ToolStripButton btnImprimer;
        private WebBrowser wbRapport;
        private PrintDialog prtTReport;
        #endregion controles

        #region Proprietes

        /// <summary>
        /// l'attibut répertoire de travail
        /// </summary>
        public string RepertoireTravail { set { _repertoireTravail = value; } }
        /// <summary>
        /// l'attribut dataset
        /// </summary>
        public DataSet DataSetXml { set { _datasetXml = value; } }
        /// <summary>
        /// nom du datatable
        /// </summary>
        public string NomDataTable { set { _nomdataTable = value; } }
        /// <summary>
        /// titre de la feuille
        /// </summary>
        public string TitreReport { set { this.Text = value; } }

        #endregion proprietes

        /// <summary>
        /// constructeur
        /// </summary>
        public frmReportView()
        {
            // Builds the toolbar, browser and save dialog and wires the Click and Load handlers.
            // The property setters only store values, so they can be called after construction and
            // before Show.
            InitializeComponent();
        }

        #region événements

        /// <summary>
        /// gestion du clic sur le boutton d'impression
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnImprimer_Click(object sender, EventArgs e)
        {
            //on montre la boite de dialogue de l'impression
            wbRapport.ShowPrintDialog();
        }

        /// <summary>
        /// gestion de l'export en csv
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mniCsv_Click(object sender, EventArgs e)
        {
            try
            {
                // The save dialog is shared by both exports, so clearing the name keeps the
                // previous export's file from being offered again; DefaultExt is added when the
                // user types a name without an extension.
                sfdEnregistrer.FileName = "";
                sfdEnregistrer.DefaultExt = "csv";
                sfdEnregistrer.Filter = "Fichier Csv (*.csv)|*csv";

                // Cancelling the dialog skips the export silently, with no message.
                if (sfdEnregistrer.ShowDialog() == DialogResult.OK)
                {
                    //construction fichier
                    StreamWriter leFichier = new StreamWriter(
                        sfdEnregistrer.FileName, false, Encoding.Default);

                    try
                    {
                        // The table is looked up by name. A missing name or an unset dataset makes
                        // this throw, and the error reaches the outer handler, which shows it to
                        // the user.
                        foreach (DataRow dr in _datasetXml.Tables[_nomdataTable].Rows)
                        {
                            //Construction du tableau qui sera passé dans Format
                            object[] attributs = new object[dr.ItemArray.Length];
                            //construction du format
                            string leFormat = "";

                            // The format string is built per row from its column count. For
                            // example, 3 columns give "{0};{1};{2}", with no separator after the
                            // last column. A DBNull value formats as an empty field.
                            for (int i = 0; i < dr.ItemArray.Length; i++)
                            {
                                //construction du tableau
                                attributs[i] = dr[i];
                                //construction du format
                                if (i != dr.ItemArray.Length - 1)
                                    leFormat = leFormat + "{" + i.ToString() + "};";
                                else leFormat = leFormat + "{" + i.ToString() + "}";
                            }
                            // Each row becomes one line. Only data rows are written; column names
                            // are not.
                            leFichier.WriteLine(string.Format(leFormat, attributs));
                        }
                        // A write error when the last lines reach the disk is shown like any other
                        // export error.
                        leFichier.Flush();
                    }
                    catch (Exception ex)
                    {
                        // The exception is rethrown so the outer handler reports it; the finally
                        // block still closes the file first.
                        throw ex;
                    }
                    finally
                    {
                        //fermeture des fichiers
                        // Close releases the file handle even when writing failed partway, so the
                        // user can overwrite or delete the incomplete file.
                        leFichier.Close();
                    }

                    // Reached only when every row was written and the file closed without error.
                    MessageBox.Show("Export réalisé avec succès",
                        "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                // The message is shown first; the LeddaException instance is neither kept nor
                // thrown, so only its construction matters here.
                MessageBox.Show(ex.Message, "Erreur", MessageBoxButtons.OK, MessageBoxIcon.Error);
                //ecritude du log
                new LeddaException(ex.Message, ex, "csv export");
            }
        }

        /// <summary>
        /// gestion de l'export en xml
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mniXml_Click(object sender, EventArgs e)
        {
            try
            {
                sfdEnregistrer.FileName = "";
                sfdEnregistrer.DefaultExt = "xml";
                sfdEnregistrer.Filter = "Fichier xml (*.xml)|*xml";

                if (sfdEnregistrer.ShowDialog() == DialogResult.OK)
                {
                    // WriteXml writes every table in the dataset, not only the one named by
                    // NomDataTable, and replaces any existing file at that path.
                    _datasetXml.WriteXml(sfdEnregistrer.FileName);
                    MessageBox.Show("Export réalisé avec succès",
                        "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                // Same reporting path as the CSV export, with its own context label.
                MessageBox.Show(ex.Message, "Erreur", MessageBoxButtons.OK, MessageBoxIcon.Error);
                //ecritude du log
                new LeddaException(ex.Message, ex, "xml export");
            }
        }

        /// <summary>
        /// gestion du chargement de la feuille
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmReportView_Load(object sender, EventArgs e)
        {
            //recupération repertoire de travail
            string leRepXmlRps = _repertoireTravail + "xml\\";
            //on teste si le fichier existe
            if (!File.Exists(leRepXmlRps + "ListeRPSS.html"))
            {
                // The path is plain concatenation, so the working directory must end with a
                // backslash: "C:\Travail\" gives "C:\Travail\xml\ListeRPSS.html". Without the
                // file, the form stays open with an empty browser.
                MessageBox.Show("Le fichier contenant la liste des rpss est introuvable");
                // Returning here leaves the stored setting and the browser URL unchanged.
                return;
            }
            //recuperation du fichier de la liste des RPSS
            Settings.Default.FichierListeRPSS = leRepXmlRps + "ListeRPSS.html";
            //lancement de la page
            wbRapport.Url = new Uri(Settings.Default.FichierListeRPSS);
        }

        #endregion événements

        #region designer

        /// <summary>
        /// libération des ressources
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // disposing is false when called from a finalizer, where managed objects must not be
            // touched.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            // The base class then disposes the controls in the Controls collection, including the
            // browser and toolbar.
            base.Dispose(disposing);
        }

        /// <summary>
        /// initialisation des contrôles
        /// </summary>
        private void InitializeComponent()
        {
            toolStrip1 = new ToolStrip();
            btnExporter = new ToolStripSplitButton();
            mniCsv = new ToolStripMenuItem();
            mniXml = new ToolStripMenuItem();
            btnImprimer = new ToolStripButton();
            sfdEnregistrer = new SaveFileDialog();
            wbRapport = new WebBrowser();
            prtTReport = new PrintDialog();
            toolStrip1.SuspendLayout();
            this.SuspendLayout();
            //
            // toolStrip1
            //
            toolStrip1.Items.AddRange(new ToolStripItem[] { btnExporter, btnImprimer });
            toolStrip1.Location = new System.Drawing.Point(0, 0);
            toolStrip1.Name = "toolStrip1";
            toolStrip1.Size = new System.Drawing.Size(806, 39);
            toolStrip1.TabIndex = 1;
            toolStrip1.Text = "toolStrip1";
            //
            // btnExporter
            //
            btnExporter.DisplayStyle = ToolStripItemDisplayStyle.Image;
            btnExporter.DropDownItems.AddRange(new ToolStripItem[] { mniCsv, mniXml });
            btnExporter.Image = Resources.document_gear;
            btnExporter.ImageScaling = ToolStripItemImageScaling.None;
            btnExporter.ImageTransparentColor = System.Drawing.Color.Magenta;
            btnExporter.Name = "btnExporter";
            btnExporter.Size = new System.Drawing.Size(48, 36);
            btnExporter.Text = "Exporter";
            //
            // mniCsv
            //
            mniCsv.Image = Resources.csv;
            mniCsv.ImageScaling = ToolStripItemImageScaling.None;
            mniCsv.Name = "mniCsv";
            mniCsv.Size = new System.Drawing.Size(126, 58);
            mniCsv.Text = "Csv";
            mniCsv.ToolTipText = "Export format csv";
            mniCsv.Click += new EventHandler(mniCsv_Click);
            //
            // mniXml
            //
            mniXml.Image = Resources.xml;
            mniXml.ImageScaling = ToolStripItemImageScaling.None;
            mniXml.Name = "mniXml";
            mniXml.Size = new System.Drawing.Size(126, 58);
            mniXml.Text = "Xml";
            mniXml.ToolTipText = "Export format xml";
            mniXml.Click += new EventHandler(mniXml_Click);
            //
            // btnImprimer
            //
            btnImprimer.DisplayStyle = ToolStripItemDisplayStyle.Image;
            btnImprimer.Image = Resources.printer;
            btnImprimer.ImageScaling = ToolStripItemImageScaling.None;
            btnImprimer.ImageTransparentColor = System.Drawing.Color.Magenta;
            btnImprimer.Name = "btnImprimer";
            btnImprimer.Size = new System.Drawing.Size(36, 36);
            btnImprimer.Text = "toolStripButton1";
            btnImprimer.ToolTipText = "Imprimer";
            btnImprimer.Click += new EventHandler(btnImprimer_Click);
            //
            // wbRapport
            //
            wbRapport.Dock = DockStyle.Fill;
            wbRapport.Location = new System.Drawing.Point(0, 39);
            wbRapport.MinimumSize = new System.Drawing.Size(20, 20);
            wbRapport.Name = "wbRapport";
            wbRapport.Size = new System.Drawing.Size(806, 561);
            wbRapport.TabIndex = 2;
            //
            // prtTReport
            //
            prtTReport.UseEXDialog = true;
            //
            // frmReportView
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(806, 600);
            this.Controls.Add(wbRapport);
            this.Controls.Add(toolStrip1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "frmReportView";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Rapport";
            this.Load += new EventHandler(frmReportView_Load);
            toolStrip1.ResumeLayout(false);
            toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion designer

    }
}

/*
 * The main window collects the draw settings, runs the random draw, then shows its counts and the
 * list of drawn RPSS. btnTirage_Click copies the form fields, plus two directories from the
 * ParamRep settings, into a new TraitementRPSS and calls Traitement with the percentage. From that
 * object it then reads the two counts, writes the HTML list file, and opens frmReportView modally
 * on the same work directory and dataset. A LeddaInfoException is shown as a warning under its own
 * title, any other exception as an error, and the cursor is restored in every case.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms;
using Quatevia.LeddaHad;
using Quatevia.LeddaHad.Common;
using Quatevia.LeddaHad.SERVICE;

namespace LEDDA_HAD
{
    /// <summary>
    /// Fenêtre principale : paramètres du tirage au sort, lancement et résultat.
    /// </summary>
    public partial class frmTraitement : Form
    {
        public frmTraitement()
        {
            InitializeComponent();
        }

        #region METHODES

        /// <summary>
        /// TraitementRPSS ajoute les noms de fichiers directement aux répertoires, qui doivent donc
        /// finir par un séparateur.
        /// </summary>
        private static string AvecSeparateur(string repertoire)
        {
            // For example, "C:\work" becomes "C:\work\" on Windows, while "C:\work\" is returned
            // unchanged. A null setting throws here, and btnTirage_Click then reports it as an
            // error.
            return repertoire.EndsWith(Path.DirectorySeparatorChar.ToString()) ? repertoire : repertoire + Path.DirectorySeparatorChar;
        }

        /// <summary>
        /// Écrit la liste des RPSS tirés au sort, en tableau HTML, dans le fichier xml\ListeRPSS.html
        /// du répertoire de travail que la fenêtre de rapport affiche.
        /// </summary>
        private static void EcrireListeRPSS(TraitementRPSS traitement)
        {
            StringBuilder html = new StringBuilder("<html><head><meta charset=\"utf-8\" /><title>Liste des RPSS</title></head><body><table border=\"1\"><tr><th>N° champ contrôle</th><th>N° RPSS</th></tr>");
            foreach (ListeRPSS.RPSSRow ligne in traitement.Dslistrpss.RPSS.Rows)
            {
                // Each value is HTML-encoded so that a '<' or '&' in a number cannot break the
                // table markup.
                html.AppendFormat("<tr><td>{0}</td><td>{1}</td></tr>", WebUtility.HtmlEncode(ligne.NumChampControl), WebUtility.HtmlEncode(ligne.NumRPSS));
            }
            html.Append("</table></body></html>");
            // CreateDirectory does nothing if the folder already exists; without it, WriteAllText
            // would throw on a first run. The concatenation relies on RepertoireTravail ending
            // with a separator, as AvecSeparateur ensures when it is set.
            Directory.CreateDirectory(traitement.RepertoireTravail + "xml\\");
            // Each run overwrites the list written by the previous draw.
            File.WriteAllText(traitement.RepertoireTravail + "xml\\ListeRPSS.html", html.ToString());
        }

        #endregion

        #region EVENEMENTS

        private void btnRepArchive_Click(object sender, EventArgs e)
        {
            if (this.fbdRepertoire.ShowDialog() == DialogResult.OK)
            {
                this.txtRepArchive.Text = this.fbdRepertoire.SelectedPath;
            }
        }

        private void btnTirage_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            try
            {
                TraitementRPSS traitement = new TraitementRPSS();
                traitement.Nofiness = this.txtFiness.Text;
                traitement.Annee = this.numAnnee.Value.ToString();
                // Both the year and its AnneeSor counterpart take the same selected year.
                traitement.AnneeSor = this.numAnnee.Value.ToString();
                traitement.Periode = this.numPeriode.Value.ToString();
                traitement.StatutEtablissement = this.cboStatut.Text;
                traitement.RepertoireArchivePaprica = this.txtRepArchive.Text;
                traitement.RepertoireTravail = AvecSeparateur(Quatevia.Outils.ParamRep.Properties.Settings.Default.RepertoireTravail);
                traitement.Emplacementsauvegarde = AvecSeparateur(Quatevia.Outils.ParamRep.Properties.Settings.Default.RepertoireSauvegarde);
                // The percentage is a whole number from 1 to 100, since the control sets no
                // Maximum and keeps the default upper bound.
                traitement.Traitement(Convert.ToInt32(this.numTirage.Value));

                this.lblNbSejourValeur.Text = traitement.Nbsejour.ToString();
                this.lblNbSequenceValeur.Text = traitement.Nbsequence.ToString();
                EcrireListeRPSS(traitement);
                // The cursor is reset before the modal report opens, so the report does not show
                // the wait cursor while it is open.
                this.Cursor = Cursors.Default;

                // The using block disposes the report window once ShowDialog returns.
                using (frmReportView rapport = new frmReportView())
                {
                    rapport.RepertoireTravail = traitement.RepertoireTravail;
                    rapport.DataSetXml = traitement.Dslistrpss;
                    rapport.NomDataTable = "RPSS";
                    rapport.TitreReport = "Liste des RPSS tirés au sort";
                    rapport.ShowDialog(this);
                }
            }
            catch (LeddaInfoException ex)
            {
                // These exceptions carry their own window title and are shown as warnings rather
                // than as errors.
                MessageBox.Show(ex.Message, ex.TitreFenetre, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Erreur", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Le paramétrage s'ouvre sans boucle modale : Application.Exit, appelé après sa validation,
        /// termine alors aussi la boucle de messages de la fenêtre principale sous Mono.
        /// </summary>
        private void btnParametrage_Click(object sender, EventArgs e)
        {
            new Param().Show(this);
        }

        private void btnQuitter_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        #endregion
    }
}

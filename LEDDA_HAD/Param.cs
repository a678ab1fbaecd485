/*
 * Window for choosing the working and backup folders and the ePop client settings, and for
 * exporting or importing a parameter archive. On load it reads the stored folder settings, creates
 * a stored folder that no longer exists, and puts a path under the roaming application data folder
 * in place of an empty one. It then loads the ePop configuration into its editor. The folder
 * buttons only update the read-only text boxes, and validation writes the chosen values to the
 * settings, calls CopierVersRepertoire when the working folder changed, saves the ePop file and
 * exits the application. Export and import pass a zip path to ParamRepertoire and report its
 * boolean result.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace LEDDA_HAD
{
    public partial class Param : Form
    {
        /// <summary>
        /// Backing value for RepAncien; it starts as an empty string and is only stored and
        /// returned here.
        /// </summary>
        private string _repancien = "";
        /// <summary>
        /// Written through AfficheParamEPop and read once in Parametrage_Load; it stays false
        /// unless a caller sets it.
        /// </summary>
        private bool _afficheParamEPop;

        #region ACESSEURS

        public string RepAncien
        {
            set
            {
                this._repancien = value;
            }
            get
            {
                return this._repancien;
            }
        }

        /// <summary>
        /// Write-only, so a caller can ask for the ePop tab but cannot read the flag back.
        /// </summary>
        public bool AfficheParamEPop
        {
            set
            {
                this._afficheParamEPop = value;
            }
        }

        #endregion

        public Param()
        {
            InitializeComponent();
        }

        #region EVENEMENTS

        /// <summary>
        /// Lets the user pick a folder, then asks ParamRepertoire to write the "LOTAS" parameters
        /// as export.zip in it; the boolean result selects the success or error message. Cancelling
        /// the dialog does nothing. The file name is fixed, so for folder C:\Temp the archive path
        /// is C:\Temp\export.zip.
        /// </summary>
        private void btnExporter_Click(object sender, EventArgs e)
        {

            if (this.fbdRepertoire.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                if (Quatevia.Outils.ParamRep.ParamRepertoire.ExporterParametre("LOTAS", this.fbdRepertoire.SelectedPath + @"\export.zip"))
                {
                    System.Windows.Forms.MessageBox.Show(string.Format(Quatevia.LeddaHad.Message.EXPORT_PARAM_OK, this.fbdRepertoire.SelectedPath + @"\export.zip"), "Information", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show(Quatevia.LeddaHad.Message.EXPORT_PARAM_KO, "Erreur", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }
            }


        }

        /// <summary>
        /// The file chosen in ofdFichier is passed as the archive to import; cancelling does
        /// nothing and the boolean result selects the message shown.
        /// </summary>
        private void btnImporter_Click(object sender, EventArgs e)
        {
            if (this.ofdFichier.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // The archive is imported into the QUATEVIA folder under the local, non-roaming,
                // application data folder.
                if (Quatevia.Outils.ParamRep.ParamRepertoire.ImporterParametre(this.ofdFichier.FileName, Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\QUATEVIA\"))
                {
                    System.Windows.Forms.MessageBox.Show(Quatevia.LeddaHad.Message.IMPORT_PARAM_OK, "Information", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show(Quatevia.LeddaHad.Message.IMPORT_PARAM_KO, "Erreur", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }
            }


        }

        /// <summary>
        /// The folder block only runs when the backup setting is non-null; the ePop part below runs
        /// in every case.
        /// </summary>
        private void Parametrage_Load(object sender, EventArgs e)
        {
            //Parametrage repertoires
            if (Quatevia.Outils.ParamRep.Properties.Settings.Default.RepertoireSauvegarde != null)
            {
                this.txtRepSauvegarde.Text = Quatevia.Outils.ParamRep.Properties.Settings.Default.RepertoireSauvegarde;
                this.txtRepTravail.Text = Quatevia.Outils.ParamRep.Properties.Settings.Default.RepertoireTravail;

                // Directory.Exists returns false for an empty string, so an empty path always
                // enters here; the inner test sends a non-empty missing path to CreateDirectory
                // and only an empty one to the fallback.
                if (!System.IO.Directory.Exists(this.txtRepTravail.Text) || string.IsNullOrEmpty(this.txtRepTravail.Text))
                {
                    if (!System.IO.Directory.Exists(this.txtRepTravail.Text) && !string.IsNullOrEmpty(this.txtRepTravail.Text))
                    {
                        System.IO.Directory.CreateDirectory(this.txtRepTravail.Text);
                    }
                    else
                    {
                        // A missing stored folder is created above and kept; an empty setting is
                        // replaced as soon as the window opens. The fallback is the roaming
                        // ApplicationData folder followed by the REP_FICHIERS app setting, joined
                        // without a separator, so that value must begin with a backslash.
                        this.txtRepTravail.Text = Quatevia.Outils.ParamRep.Properties.Settings.Default.RepertoireTravail = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + System.Configuration.ConfigurationSettings.AppSettings.Get("REP_FICHIERS");
                    }
                }

                // Same rule for the backup folder, whose fallback appends REP_SAUVEGARDE to the
                // working fallback and so lies under that path. Fallback folders are only assigned
                // here, not created; btnValider_Click creates them.
                if (!System.IO.Directory.Exists(this.txtRepSauvegarde.Text) || string.IsNullOrEmpty(this.txtRepSauvegarde.Text))
                {
                    if (!System.IO.Directory.Exists(this.txtRepSauvegarde.Text) && !string.IsNullOrEmpty(this.txtRepSauvegarde.Text))
                    {
                        System.IO.Directory.CreateDirectory(this.txtRepSauvegarde.Text);
                    }
                    else
                    {
                        this.txtRepSauvegarde.Text = Quatevia.Outils.ParamRep.Properties.Settings.Default.RepertoireSauvegarde = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + System.Configuration.ConfigurationSettings.AppSettings.Get("REP_FICHIERS") + System.Configuration.ConfigurationSettings.AppSettings.Get("REP_SAUVEGARDE");
                    }
                }


                // Passes the folders now shown, possibly just replaced, to SaveParamRepertoire on
                // every load with an empty third argument; no Save call is made on the settings
                // object here.
                Quatevia.Outils.ParamRep.ParamRepertoire.SaveParamRepertoire(this.txtRepTravail.Text, this.txtRepSauvegarde.Text, "");
            }

            // The flag must be set before the form loads to open on the ePop tab.
            if (this._afficheParamEPop)
            {
                this.tabOptions.SelectedTab = this.tabParamEpop;
            }

            //Parametrage ePop
            this.ciParamEpop.Configuration = new Quatevia.ePOP3.EPOPClientConfiguration();
            // The designer leaves Configuration null, so a new object is assigned first; reading
            // from file comes before display so the editor shows the stored values.
            this.ciParamEpop.ConfigurationFromFile();
            this.ciParamEpop.ConfigurationToScreen();
        }

        /// <summary>
        /// The text box is read-only, so this dialog is the only way to change the working folder
        /// on the form. A folder refused by VerifAuthorisationRep raises an exception that is
        /// caught just below, so the text keeps its old value and the user sees the
        /// NOT_AUTHORISATION message.
        /// </summary>
        private void btnRepTravail_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.fbdRepertoire.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    if (Quatevia.Outils.ParamRep.ParamRepertoire.VerifAuthorisationRep(this.fbdRepertoire.SelectedPath))
                    {
                        this.txtRepTravail.Text = this.fbdRepertoire.SelectedPath;
                    }
                    else
                    {
                        throw (new Exception(Quatevia.LeddaHad.Message.NOT_AUTHORISATION));
                    }
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, "Erreur", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Same flow as btnRepTravail_Click, for the backup folder; both buttons share the
        /// fbdRepertoire dialog.
        /// </summary>
        private void btnRepSauvegarde_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.fbdRepertoire.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    if (Quatevia.Outils.ParamRep.ParamRepertoire.VerifAuthorisationRep(this.fbdRepertoire.SelectedPath))
                    {
                        this.txtRepSauvegarde.Text = this.fbdRepertoire.SelectedPath;
                    }
                    else
                    {
                        throw (new Exception(Quatevia.LeddaHad.Message.NOT_AUTHORISATION));
                    }

                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, "Erreur", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Wired to both the btnValider and Valider buttons. Any exception in the steps below
        /// resets the cursor and shows its message, leaving the form open.
        /// </summary>
        private void btnValider_Click(object sender, EventArgs e)
        {
            this.Cursor = System.Windows.Forms.Cursors.AppStarting;
            try
            {
                // Unlike Parametrage_Load, a missing or empty working folder is replaced by the
                // fallback instead of being created at its own path, and the fallback is created
                // if needed. Only the text box changes, so the comparison below still sees the old
                // setting.
                if (!System.IO.Directory.Exists(this.txtRepTravail.Text) || string.IsNullOrEmpty(this.txtRepTravail.Text))
                {
                    this.txtRepTravail.Text = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + System.Configuration.ConfigurationSettings.AppSettings.Get("REP_FICHIERS");
                    if (!System.IO.Directory.Exists(this.txtRepTravail.Text))
                    {
                        System.IO.Directory.CreateDirectory(this.txtRepTravail.Text);
                    }
                }

                if (!System.IO.Directory.Exists(this.txtRepSauvegarde.Text) || string.IsNullOrEmpty(this.txtRepSauvegarde.Text))
                {
                    // The backup fallback goes into the setting as well as the text box before the
                    // folder is created.
                    this.txtRepSauvegarde.Text = Quatevia.Outils.ParamRep.Properties.Settings.Default.RepertoireSauvegarde = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + System.Configuration.ConfigurationSettings.AppSettings.Get("REP_FICHIERS") + System.Configuration.ConfigurationSettings.AppSettings.Get("REP_SAUVEGARDE");
                    if (!System.IO.Directory.Exists(this.txtRepSauvegarde.Text))
                    {
                        System.IO.Directory.CreateDirectory(this.txtRepSauvegarde.Text);
                    }
                }


                Quatevia.Outils.ParamRep.ParamRepertoire.SaveParamRepertoire(this.txtRepTravail.Text, this.txtRepSauvegarde.Text, "");
                // The old working folder is still in the setting at this point, which is why the
                // copy runs before the setting is overwritten below. For example setting C:\A and
                // text D:\B copies from C:\A to D:\B; equal paths skip the copy.
                if (Quatevia.Outils.ParamRep.Properties.Settings.Default.RepertoireTravail != this.txtRepTravail.Text)
                {
                    Quatevia.Outils.ParamRep.ParamRepertoire.CopierVersRepertoire(Quatevia.Outils.ParamRep.Properties.Settings.Default.RepertoireTravail, this.txtRepTravail.Text);
                }

                Quatevia.Outils.ParamRep.Properties.Settings.Default.RepertoireTravail = this.txtRepTravail.Text;
                Quatevia.Outils.ParamRep.Properties.Settings.Default.RepertoireSauvegarde = this.txtRepSauvegarde.Text;
                // Persists both folder settings assigned just above.
                Quatevia.Outils.ParamRep.Properties.Settings.Default.Save();
                // The cursor is restored before the ePop steps; if they fail, the catch resets it
                // again.
                this.Cursor = System.Windows.Forms.Cursors.Default;
                //Parametrage Epop
                this.ciParamEpop.ConfigurationFromScreen();


                //Sauvegarde Epop
                this.ciParamEpop.ConfigurationToFile();

                System.Windows.Forms.MessageBox.Show(Quatevia.LeddaHad.Message.PARAM_REP_OK, "Information", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                // Ends the whole application after a successful validation, not only this window,
                // unlike btnQuitter_Click.
                System.Windows.Forms.Application.Exit();

            }
            catch (Exception ex)
            {
                this.Cursor = System.Windows.Forms.Cursors.Default;
                System.Windows.Forms.MessageBox.Show(ex.Message, "Erreur", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        private void btnQuitter_Click(object sender, EventArgs e)
        {
            // Closes only this window; this handler saves nothing, though Parametrage_Load has
            // already called SaveParamRepertoire.
            this.Close();
        }
        #endregion
    }
}

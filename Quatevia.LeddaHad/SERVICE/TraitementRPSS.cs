/*
 * Loads the RAPSS, RPSS and TRA files of a located archive into freshly created database tables.
 * It then draws candidate stays at random until their days reach a requested percentage, and
 * writes a control file of the matching RPSS lines. A native routine packs that control file into
 * a secured file. Traitement drives the run: it finds the archive through Archiveold or through
 * ImporterSrv and a signed archive, depending on ArchiveSigne, then runs the steps in a fixed
 * order. IntegrationBase fills the tables that TirageAuSort queries; TirageAuSort fills
 * _lstNumSEJOUR, which ConstruireDsListeRPSS and ConstruireCtlRPSS read; ConstruireCtlRPSS sets
 * the control file path that GenerationFichierSecurise passes on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quatevia.LeddaHad.DAL;
using System.IO;
using System.Data;
using Quatevia.LeddaHad.Common;
using Quatevia.LeddaHad.DOMAINE;
using System.Configuration;
using System.Runtime.InteropServices;
using Quatevia.ePmsiInfo;

namespace Quatevia.LeddaHad.SERVICE
{
    /// <summary>
    /// Keeps the settings of one run in its properties and the state passed between steps in
    /// private fields; set the properties before calling Traitement.
    /// </summary>
    public class TraitementRPSS
    {
        #region Déclaration

        //attributs
        GestionBase _base = new GestionBase();

        /// <summary>
        /// Locates the archive and exposes its RAPSS, RPSS, TRA and Ehpa file paths and its
        /// signature; both paths through Traitement leave it pointing at the files the later steps
        /// read.
        /// </summary>
        Archiveold _archive = new Archiveold();

        /// <summary>
        /// Distinct NUMSEJA values of the drawn candidates, as returned by TirageAuSort; its count
        /// becomes Nbsejour.
        /// </summary>
        List<string> _lstSEJTAS = new List<string>();

        /// <summary>
        /// Stay numbers of every drawn candidate, appended by TirageAuSort in draw order and
        /// possibly repeated; ConstruireDsListeRPSS adds one row per entry, while ConstruireCtlRPSS
        /// takes them distinct.
        /// </summary>
        List<string> _lstNumSEJOUR = new List<string>();

        /// <summary>
        /// Control file path, set by ConstruireCtlRPSS, and secured output path, set by
        /// GenerationFichierSecurise.
        /// </summary>
        private string _nomfichiersecu, _nomfichierzipsecu;

        /// <summary>
        /// Finess number, period and year identify the archive to look up; AnneeSor is the value
        /// formatted into the candidate queries.
        /// </summary>
        private string _nofiness, _periode, _annee, _anneesor;

        private string _repertoireTravail;
        private string _repertoireArchivePaprica;
        private string _repertoireArchiveLAMDA;

        private string _statutEtablissement;

        private string _emplacementsauvegarde;

        /// <summary>
        /// Chooses the path in Traitement: true goes through ImporterSrv and a signed archive,
        /// false through RecupereArchive.
        /// </summary>
        private bool ArchiveSigne = true;

        private ListeRPSS _dslistrpss = new ListeRPSS();

        /// <summary>
        /// Number of distinct sampled stays, and number of RPSS lines written to the control file.
        /// </summary>
        private int _nbsejour, _nbsequence;

        private string _fichierrpss, _fichierrapss;
        #endregion Déclaration

        #region Declare externe

        /// <summary>
        /// Native routine that builds the secured exchange file. It returns 0 on success.
        /// </summary>
        [DllImport("echsecur.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int creer_ficsec(string sSigProduit,
                                               string sFicEch,
                                               string sLstFic);
        #endregion Declare externe

        #region Proprietes
        public string Nofiness
        {
            get { return _nofiness; }
            set { _nofiness = value; }
        }

        /// <summary>
        /// Must parse as an integer on the signed path; padded to two digits in the control header,
        /// so "3" is written "03".
        /// </summary>
        public string Periode
        {
            get { return _periode; }
            set { _periode = value; }
        }

        /// <summary>
        /// Must parse as an integer on the signed path; left-padded to four digits in the control
        /// header.
        /// </summary>
        public string Annee
        {
            get { return _annee; }
            set { _annee = value; }
        }

        public string AnneeSor
        {
            get { return _anneesor; }
            set { _anneesor = value; }
        }

        /// <summary>
        /// Joined to file names by plain concatenation, so it needs a trailing separator.
        /// </summary>
        public string RepertoireTravail
        {
            get { return _repertoireTravail; }
            set { _repertoireTravail = value; }
        }

        public string RepertoireArchivePaprica
        {
            get { return _repertoireArchivePaprica; }
            set { _repertoireArchivePaprica = value; }
        }

        public string RepertoireArchiveLAMDA
        {
            get { return _repertoireArchiveLAMDA; }
            set { _repertoireArchiveLAMDA = value; }
        }

        /// <summary>
        /// Only "dgf" and "oqn" select a field layout in IntegrationBase; the value is also passed
        /// to both archive lookups.
        /// </summary>
        public string StatutEtablissement
        {
            get { return _statutEtablissement; }
            set { _statutEtablissement = value; }
        }


        /// <summary>
        /// Prefix of the secured file path, concatenated with the FICHIER_SEC setting as is.
        /// </summary>
        public string Emplacementsauvegarde
        {
            get { return _emplacementsauvegarde; }
            set { _emplacementsauvegarde = value; }
        }

        /// <summary>
        /// Receives one row per sampled stay entry from ConstruireDsListeRPSS; rows are added to
        /// whatever the dataset already holds.
        /// </summary>
        public ListeRPSS Dslistrpss
        {
            get { return _dslistrpss; }
            set { _dslistrpss = value; }
        }

        public int Nbsejour
        {
            get { return _nbsejour; }
        }

        /// <summary>
        /// Counts control-file lines; reset at the start of ConstruireCtlRPSS.
        /// </summary>
        public int Nbsequence
        {
            get { return _nbsequence; }
        }

        public string FichierRpss
        {
            get { return _fichierrpss; }
        }

        public string FichierRapss
        {
            get { return _fichierrapss; }
        }
        #endregion Proprietes

        #region Methodes

        /// <summary>
        /// Runs the whole chain; NbTirage is the percentage of candidate days to sample, passed to
        /// TirageAuSort. Both branches run the same five steps once the archive is located, and the
        /// order matters because each step reads state the previous one set.
        /// </summary>
        public void Traitement(int NbTirage)
        {
            try
            {
                if (ArchiveSigne == false)
                {
                    RecupereArchive();
                    IntegrationBase();
                    _lstSEJTAS = TirageAuSort(NbTirage);
                    _nbsejour = _lstSEJTAS.Count;
                    ConstruireDsListeRPSS();
                    ConstruireCtlRPSS();
                    GenerationFichierSecurise();
                }
                else
                {   
                    // ImporterSrv retrieves the validated file for this finess, year, period and
                    // status, searching both archive directories; an empty result means nothing
                    // usable was found.
                    ImporterSrv import = new ImporterSrv();
                    import.RepTrav = _repertoireTravail;
                    // Convert.ToInt32 throws FormatException when Annee or Periode is not numeric.
                    string archivedecompresse = import.RecupereFichierValiderEPmsi(_nofiness, Convert.ToInt32(_annee),
                        Convert.ToInt32(_periode), _statutEtablissement, "had", _repertoireArchivePaprica, _repertoireArchiveLAMDA);

                    if (string.IsNullOrEmpty(archivedecompresse))
                    {

                        throw new Exception("Aucune archive exploitable n'a été trouvée !");
                    }

                    // Signature files go to the working directory plus the REP_FICHIERS setting,
                    // concatenated without a separator.
                    _archive.RepertoireTravailSignature = _repertoireTravail + ConfigurationSettings.AppSettings["REP_FICHIERS"];
                    // The returned value is used as a path prefix, with "in.zip" appended
                    // directly.
                    _archive.LocaliserArchiveSign(archivedecompresse + "in.zip");
                    
                    // From here the steps match the unsigned branch.
                    IntegrationBase();
                    _lstSEJTAS = TirageAuSort(NbTirage);
                    _nbsejour = _lstSEJTAS.Count;
                    ConstruireDsListeRPSS();
                    ConstruireCtlRPSS();
                    GenerationFichierSecurise();
                }                                               
            }
            catch (Exception)
            {
                throw;
            }
            
        }

        /// <summary>
        /// Appends one RPSS row per entry of _lstNumSEJOUR, duplicates included, with
        /// NumChampControl set to "0"; call it only after TirageAuSort.
        /// </summary>
        private void ConstruireDsListeRPSS()
        {
            try
            {
                foreach (string s in _lstNumSEJOUR)
                {
                    ListeRPSS.RPSSRow newrow = _dslistrpss.RPSS.NewRPSSRow();
                    newrow.NumChampControl = "0";
                    newrow.NumRPSS = s;
                    _dslistrpss.RPSS.Rows.Add(newrow);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Packs the control file and the Ehpa file into the secured file; the native routine
        /// receives both paths as one newline-separated string, so ConstruireCtlRPSS must already
        /// have set _nomfichiersecu and created the Ehpa file.
        /// </summary>
        private void GenerationFichierSecurise()
        {
            try
            {
                _nomfichierzipsecu = _emplacementsauvegarde + ConfigurationSettings.AppSettings["FICHIER_SEC"];
                // Any non-zero return code becomes a LeddaException with IMP_CREER_FICHIER_SEC.
                if (creer_ficsec("<PRODUCT_SIGNATURE>", _nomfichierzipsecu, _nomfichiersecu + Environment.NewLine + _archive.FichierEhpa) != 0)
                {
                    throw new LeddaException(Message.IMP_CREER_FICHIER_SEC, null, "GenerationFichierSecurise");
                }
            }
            catch (Exception)
            {
                throw;
            }

        }

        /// <summary>
        /// Rebuilds the working database: drops the existing base and creates the RAPSS, RPSS, TRA
        /// and FICTRA tables. It cuts the needed fixed-width fields out of each archive file into a
        /// .tmp file and loads each .tmp file into its table by field widths and types. It then
        /// fills TRA by joining RAPSS and FICTRA. Every stream is closed in finally, whichever step
        /// fails.
        /// </summary>
        private void IntegrationBase()
        {
            StreamWriter sw = null;
            StreamReader sr = null;
            StreamWriter sw2 = null;
            StreamReader sr2 = null;
            StreamWriter sw3 = null;
            StreamReader sr3 = null;
            StreamReader srRapssTmp = null;
            StreamReader srRpssTmp = null;
            StreamReader srTraTmp = null;
            try
            {
                // Deletion is tried only when a base exists; a failed deletion stops the run
                // before any table is created.
                if (_base.VerificationBaseExist() && !_base.SuppressionBase())
                {
                    throw new LeddaException(Message.IMPOSSIBLE_SUP_BASE, null, "IntegrationBase-SuppressionBase");
                }

                if (!_base.CreationNouvelleTable(Requete.CREATE_TAB_RAPSS))
                {
                    throw new LeddaException(Message.IMP_CREER_TABLE_RAPSS, null, "IntegrationBase-CreationTabRAPSS");
                }

                if (!_base.CreationNouvelleTable(Requete.CREATE_TAB_RPSS))
                {
                    throw new LeddaException(Message.IMP_CREER_TABLE_RPSS, null, "IntegrationBase-CreationTabRPSS");
                }

                if (!_base.CreationNouvelleTable(Requete.CREATE_TAB_TRA))
                {
                    throw new LeddaException(Message.IMP_CREER_TABLE_TRA, null, "IntegrationBase-CreationTabTRA");
                }

                // FICTRA stages the TRA file; its AUTOINCREMENT key numbers rows in load order,
                // which the final join into TRA relies on.
                if (!_base.CreationNouvelleTable("CREATE TABLE FICTRA (NOLIGNE INTEGER PRIMARY KEY AUTOINCREMENT ,NUMSEJ varchar(20),NUMSEQTIELSEJHAD varchar(5),NUMSEQDSSEJ varchar(4),DATEDEB datetime,DATEFIN datetime,DATEFINSEQ datetime,MODESORTIE varchar(1))"))
                {
                    throw new LeddaException(Message.IMP_CREER_TABLE_TRA, null, "IntegrationBase-CreationTabTRA");
                }

                // The three .tmp writers are opened before the status test, so the files are
                // created even when no layout applies.
                sw = new StreamWriter(_repertoireTravail + "rapss.tmp");
                sr = new StreamReader(_archive.FichierRapss);

                sw2 = new StreamWriter(_repertoireTravail + "rpss.tmp");
                sr2 = new StreamReader(_archive.FichierRpss);

                sw3 = new StreamWriter(_repertoireTravail + "tra.tmp");
                sr3 = new StreamReader(_archive.FichierTra);

                // Field layouts depend on the status; only "dgf" and "oqn" are handled, and any
                // other value extracts and loads nothing.
                if (_statutEtablissement == "dgf")
                {
                    FormatRAPSSExDGF fmtrapss = new FormatRAPSSExDGF();
                    string str = null;
                    while ((str = sr.ReadLine()) != null)
                    {
                        string sChaineTemp = null;
                        // Each Fmt gives a start position and a width, and the pieces are
                        // concatenated in list order; for example fields at 0 width 3 and 10 width
                        // 2 turn a line into its characters 0-2 followed by 10-11. A line shorter
                        // than Position + Taille makes Substring throw
                        // ArgumentOutOfRangeException.
                        foreach (Fmt c in fmtrapss.LstFormatRAPSS)
                        {
                            sChaineTemp += str.Substring(c.Position, c.Taille);
                        }
                        sw.WriteLine(sChaineTemp);
                    }
                    // The writer is closed before its .tmp file is reopened for reading, so every
                    // line is flushed to disk; nulling the variables keeps finally from closing
                    // them again.
                    sr.Close();
                    sr = null;
                    sw.Close();
                    sw = null;

                    FormatRPSSExDGF fmtrpss = new FormatRPSSExDGF();
                    str = null;
                    while ((str = sr2.ReadLine()) != null)
                    {
                        string sChaineTemp = null;
                        foreach (Fmt c in fmtrpss.LstFormatRPSS)
                        {
                            sChaineTemp += str.Substring(c.Position, c.Taille);
                        }
                        sw2.WriteLine(sChaineTemp);
                    }
                    sr2.Close();
                    sr2 = null;
                    sw2.Close();
                    sw2 = null;

                    // Name, width and type per column, in the order of the .tmp line; the widths
                    // here add up to 5+4+1+4+4+4+4 = 26 characters.
                    List<Format> lstFormatRapss = new List<Format>();
                    lstFormatRapss.Add(new Format("NUMSEQTIELSEJHAD", 5, DbType.String));
                    lstFormatRapss.Add(new Format("NUMSEQDSSEJ", 4, DbType.String));
                    lstFormatRapss.Add(new Format("DERSEQ", 1, DbType.String));
                    lstFormatRapss.Add(new Format("NBJSEJ", 4, DbType.Int32));
                    lstFormatRapss.Add(new Format("ANNEESOR", 4, DbType.String));
                    lstFormatRapss.Add(new Format("ANNEESORSOUSSEQ", 4, DbType.String));
                    lstFormatRapss.Add(new Format("NBJSOUSSEQ", 4, DbType.String));

                    srRapssTmp = new StreamReader(_repertoireTravail + "rapss.tmp");

                    if (!_base.InsertionParFichierParFormat(Requete.INSERT_TAB_RAPSS, srRapssTmp, lstFormatRapss))
                    {
                        throw new LeddaException(Message.IMP_INSERT_RAPSS, null, "IntegrationBase-INSERTRAPSS");
                    }

                    srRapssTmp.Close();

                    List<Format> lstFormatRpss = new List<Format>();
                    // The "dgf" layout reads a 20-character stay number; the "oqn" branch reads 9.
                    lstFormatRpss.Add(new Format("NUMSEJHAD", 20, DbType.String));
                    lstFormatRpss.Add(new Format("NUMSEQSEJHAD", 4, DbType.String));
                    lstFormatRpss.Add(new Format("DATEDEB", 8, DbType.DateTime));
                    lstFormatRpss.Add(new Format("DATEFIN", 8, DbType.DateTime));
                    lstFormatRpss.Add(new Format("DATEFINSEQ", 8, DbType.DateTime));
                    lstFormatRpss.Add(new Format("MODESORTIE", 1, DbType.String));

                    srRpssTmp = new StreamReader(_repertoireTravail + "rpss.tmp");

                    if (!_base.InsertionParFichierParFormat(Requete.INSERT_TAB_RPSS, srRpssTmp, lstFormatRpss))
                    {
                        throw new LeddaException(Message.IMP_INSERT_RPSS, null, "IntegrationBase-INSERTRPSS");
                    }

                    srRpssTmp.Close();

                    // The TRA file is extracted only after the RAPSS and RPSS loads, using the
                    // same cut-and-concatenate loop.
                    FormatTRAExDGF fmttra = new FormatTRAExDGF();
                    str = null;
                    while ((str = sr3.ReadLine()) != null)
                    {
                        string sChaineTemp = null;
                        foreach (Fmt c in fmttra.LstFormatTRA)
                        {
                            sChaineTemp += str.Substring(c.Position, c.Taille);
                        }
                        sw3.WriteLine(sChaineTemp);
                    }
                    sr3.Close();
                    sr3 = null;
                    sw3.Close();
                    sw3 = null;
                    
                    List<Format> lstFormatFictra = new List<Format>();
                    lstFormatFictra.Add(new Format("NUMSEJ", 20, DbType.String));
                    lstFormatFictra.Add(new Format("NUMSEQTIELSEJHAD", 5, DbType.String));
                    lstFormatFictra.Add(new Format("NUMSEQDSSEJ", 4, DbType.String));
                    lstFormatFictra.Add(new Format("DATEDEB", 8, DbType.DateTime));
                    lstFormatFictra.Add(new Format("DATEFIN", 8, DbType.DateTime));
                    lstFormatFictra.Add(new Format("DATEFINSEQ", 8, DbType.DateTime));
                    lstFormatFictra.Add(new Format("MODESORTIE", 1, DbType.String));

                    srTraTmp = new StreamReader(_repertoireTravail + "tra.tmp");

                    // Loads FICTRA from the TRA extract; NOLIGNE is not supplied and comes from
                    // AUTOINCREMENT.
                    if (!_base.InsertionParFichierParFormat("INSERT INTO FICTRA (NUMSEJ,NUMSEQTIELSEJHAD,NUMSEQDSSEJ,DATEDEB,DATEFIN, DATEFINSEQ,MODESORTIE) values (?,?,?,?,?,?,?)", srTraTmp, lstFormatFictra))
                    {
                        throw new LeddaException(Message.IMP_INSERT_FICTRA, null, "IntegrationBase-INSERTTRA");
                    }

                    srTraTmp.Close();

                }
                else if (_statutEtablissement == "oqn")
                {
                    // Same steps as the "dgf" branch with the "oqn" layouts; in the column lists
                    // below only the stay number widths differ.
                    FormatRAPSSExOQN fmtrapss = new FormatRAPSSExOQN();
                    string str = null;
                    while ((str = sr.ReadLine()) != null)
                    {
                        string sChaineTemp = null;
                        foreach (Fmt c in fmtrapss.LstFormatRAPSS)
                        {
                            sChaineTemp += str.Substring(c.Position, c.Taille);
                        }
                        sw.WriteLine(sChaineTemp);
                    }
                    sr.Close();
                    sr = null;
                    sw.Close();
                    sw = null;

                    FormatRPSSExOQN fmtrpss = new FormatRPSSExOQN();
                    str = null;
                    while ((str = sr2.ReadLine()) != null)
                    {
                        string sChaineTemp = null;
                        foreach (Fmt c in fmtrpss.LstFormatRPSS)
                        {
                            sChaineTemp += str.Substring(c.Position, c.Taille);
                        }
                        sw2.WriteLine(sChaineTemp);
                    }
                    sr2.Close();
                    sr2 = null;
                    sw2.Close();
                    sw2 = null;

                    List<Format> lstFormatRapss = new List<Format>();
                    lstFormatRapss.Add(new Format("NUMSEQTIELSEJHAD", 5, DbType.String));
                    lstFormatRapss.Add(new Format("NUMSEQDSSEJ", 4, DbType.String));
                    lstFormatRapss.Add(new Format("DERSEQ", 1, DbType.String));
                    lstFormatRapss.Add(new Format("NBJSEJ", 4, DbType.Int32));
                    lstFormatRapss.Add(new Format("ANNEESOR", 4, DbType.String));
                    lstFormatRapss.Add(new Format("ANNEESORSOUSSEQ", 4, DbType.String));
                    lstFormatRapss.Add(new Format("NBJSOUSSEQ", 4, DbType.String));

                    srRapssTmp = new StreamReader(_repertoireTravail + "rapss.tmp");

                    if (!_base.InsertionParFichierParFormat(Requete.INSERT_TAB_RAPSS, srRapssTmp, lstFormatRapss))
                    {
                        throw new LeddaException(Message.IMP_INSERT_RAPSS, null, "IntegrationBase-INSERTRAPSS");
                    }

                    srRapssTmp.Close();

                    List<Format> lstFormatRpss = new List<Format>();
                    // 9 characters here against 20 in the "dgf" branch; the FICTRA list below
                    // differs the same way.
                    lstFormatRpss.Add(new Format("NUMSEJHAD", 9, DbType.String));
                    lstFormatRpss.Add(new Format("NUMSEQSEJHAD", 4, DbType.String));
                    lstFormatRpss.Add(new Format("DATEDEB", 8, DbType.DateTime));
                    lstFormatRpss.Add(new Format("DATEFIN", 8, DbType.DateTime));
                    lstFormatRpss.Add(new Format("DATEFINSEQ", 8, DbType.DateTime));
                    lstFormatRpss.Add(new Format("MODESORTIE", 1, DbType.String));

                    srRpssTmp = new StreamReader(_repertoireTravail + "rpss.tmp");

                    if (!_base.InsertionParFichierParFormat(Requete.INSERT_TAB_RPSS, srRpssTmp, lstFormatRpss))
                    {
                        throw new LeddaException(Message.IMP_INSERT_RPSS, null, "IntegrationBase-INSERTRPSS");
                    }

                    srRpssTmp.Close();

                    FormatTRAExOQN fmttra = new FormatTRAExOQN();
                    str = null;
                    while ((str = sr3.ReadLine()) != null)
                    {
                        string sChaineTemp = null;
                        foreach (Fmt c in fmttra.LstFormatTRA)
                        {
                            sChaineTemp += str.Substring(c.Position, c.Taille);
                        }
                        sw3.WriteLine(sChaineTemp);
                    }
                    sr3.Close();
                    sr3 = null;
                    sw3.Close();
                    sw3 = null;

                    List<Format> lstFormatFictra = new List<Format>();
                    lstFormatFictra.Add(new Format("NUMSEJ", 9, DbType.String));
                    lstFormatFictra.Add(new Format("NUMSEQTIELSEJHAD", 5, DbType.String));
                    lstFormatFictra.Add(new Format("NUMSEQDSSEJ", 4, DbType.String));
                    lstFormatFictra.Add(new Format("DATEDEB", 8, DbType.DateTime));
                    lstFormatFictra.Add(new Format("DATEFIN", 8, DbType.DateTime));
                    lstFormatFictra.Add(new Format("DATEFINSEQ", 8, DbType.DateTime));
                    lstFormatFictra.Add(new Format("MODESORTIE", 1, DbType.String));

                    srTraTmp = new StreamReader(_repertoireTravail + "tra.tmp");

                    if (!_base.InsertionParFichierParFormat("INSERT INTO FICTRA (NUMSEJ,NUMSEQTIELSEJHAD,NUMSEQDSSEJ,DATEDEB,DATEFIN, DATEFINSEQ,MODESORTIE) values (?,?,?,?,?,?,?)", srTraTmp, lstFormatFictra))
                    {
                        throw new LeddaException(Message.IMP_INSERT_FICTRA, null, "IntegrationBase-INSERTTRA");
                    }

                    srTraTmp.Close();
                }
                // The .tmp files are removed once loaded, as their data now lives in the tables.
                File.Delete(_repertoireTravail + "rpss.tmp");
                File.Delete(_repertoireTravail + "rapss.tmp");
                File.Delete(_repertoireTravail + "tra.tmp");

                // Pairs each RAPSS row with the FICTRA row of the same NOLIGNE. RAPSS supplies
                // NUMSEJA, NUMSEQA, DERSEQ and the year and day fields; FICTRA supplies NUMSEJ,
                // NUMSEQ, the dates and MODESORTIE. Being an inner join, rows without a match on
                // the other side are left out of TRA.
                if (!_base.Insertion("INSERT INTO TRA (NOLIGNE, NUMSEJA ,NUMSEQA ,NUMSEJ ,NUMSEQ ,DATEDEB,DATEFIN,DERSEQ,DATEFINSEQ,MODESORTIE, ANNEESOR, ANNEESORSOUSSEQ, NBJSOUSSEQ)\r\n                                    SELECT ra.NOLIGNE, ra.NUMSEQTIELSEJHAD, ra.NUMSEQDSSEJ, r.NUMSEJ, r.NUMSEQTIELSEJHAD, r.DATEDEB, r.DATEFIN, ra.DERSEQ, r.DATEFINSEQ, r.MODESORTIE, ra.ANNEESOR, ra.ANNEESORSOUSSEQ, ra.NBJSOUSSEQ\r\n                                    FROM RAPSS ra, fictra r\r\n                                    WHERE ra.NOLIGNE = r.NOLIGNE"))
                {
                    throw new LeddaException(Message.IMP_INSERT_TRA, null, "IntegrationBase-INSERTTRA");
                }                                
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                // Runs on success and failure alike; each stream still open after an exception is
                // closed here.
                if (sw != null)
                {
                    sw.Close();
                }

                if (sr != null)
                {
                    sr.Close();
                }

                if (sw2 != null)
                {
                    sw2.Close();
                }

                if (sr2 != null)
                {
                    sr2.Close();
                }

                if (sw3 != null)
                {
                    sw3.Close();
                }

                if (sr3 != null)
                {
                    sr3.Close();
                }

                if (srRapssTmp != null)
                {
                    srRapssTmp.Close();
                }

                if (srRpssTmp != null)
                {
                    srRpssTmp.Close();
                }

                if (srTraTmp != null)
                {
                    srTraTmp.Close();
                }

            }
        }

        /// <summary>
        /// Hands the run settings to Archiveold and asks it to locate the unsigned archive; a false
        /// result raises ARCHIVE_INTROUVABLE.
        /// </summary>
        private void RecupereArchive()
        {
            try
            {
                _archive.Annee = _annee;
                _archive.NoFiness = _nofiness;
                _archive.Periode = _periode;
                _archive.StatutEtablissement = _statutEtablissement;
                _archive.RepertoireArchive = _repertoireArchivePaprica;
                _archive.RepertoireTravailSignature = _repertoireTravail + ConfigurationSettings.AppSettings["REP_FICHIERS"];
                if (_archive.LocaliserArchive() == false)
                {
                    throw new LeddaException(Message.ARCHIVE_INTROUVABLE, null, "Traitement");
                }
            }
            catch (Exception)
            {
                throw;
            }

        }

        /// <summary>
        /// Writes the control file: a header line, then, for each distinct sampled stay, the
        /// original RPSS lines of its sequences. Each line is prefixed with a running number, the
        /// finess and the period bounds from configuration. Also counts those lines into
        /// _nbsequence and makes sure the Ehpa file exists.
        /// </summary>
        private void ConstruireCtlRPSS()
        {
            StreamWriter sw = null;
            StreamReader sr2 = null;
            StreamWriter sw2 = null;

            try
            {
            
                _nomfichiersecu = _repertoireTravail + ConfigurationSettings.AppSettings["NOM_FIC_CTL"];
                sw = new StreamWriter(_nomfichiersecu);

                // Header: period padded to two digits and year to four, followed by the archive
                // signature; period "3" gives "03".
                sw.WriteLine(_periode.PadLeft(2, '0') + _annee.PadLeft(4, '0') + _archive.Signaturefichier);

                // The whole original RPSS file is held in memory so that lines can be fetched by
                // number.
                sr2 = new StreamReader(_archive.FichierRpss);
                List<string> lstRpssOriginale = new List<string>();
                string ligneLue = null;
                
                while ((ligneLue = sr2.ReadLine()) != null)
                {
                    lstRpssOriginale.Add(ligneLue);
                }

                List<string> lstLigneARecuperer = new List<string>();
                int numLigneControle = 1; //On met à 1 car le fichier controle commence à 1
                _nbsequence = 0;
                // Distinct removes repeated stay numbers, so a stay drawn twice is written only
                // once.
                foreach (string numSejour in _lstNumSEJOUR.Distinct())
                {
                    // Quotes in the stay number are doubled to stay inside the double-quoted
                    // literal, and rows with an empty sequence number are skipped. The values come
                    // back as text, hence the integer parse in the sort, since as text "10" would
                    // come before "9".
                    lstLigneARecuperer = TransformeEnListString(_base.Selection(String.Format("SELECT NOLIGNE FROM RPSS WHERE NUMSEJHAD = \"{0}\" AND numseqsejHAD != ''", numSejour.Replace("\"", "\"\""))));
                    // The sort is on line numbers, so lines appear in file order.
                    lstLigneARecuperer.Sort((a, b) => Convert.ToInt32(a).CompareTo(Convert.ToInt32(b)));
                    _nbsequence += lstLigneARecuperer.Count;
                    // NOLIGNE is 1-based, hence the - 1 when indexing the in-memory lines; running
                    // number 7 with NOLIGNE 12 writes "0007|", the finess and the fixed fields,
                    // then line index 11. PadLeft only pads, so numbers above 9999 keep all their
                    // digits.
                    foreach (string noLigne in lstLigneARecuperer)
                    {
                        //Recuperation de l'identifiant du prestataire                                        
                        sw.WriteLine(numLigneControle.ToString().PadLeft(4, '0') + "|" + _nofiness + String.Format("|0|Sélection aléatoire de séjours|1|1|{0}|{1}|", ConfigurationSettings.AppSettings["DebPeriode"], ConfigurationSettings.AppSettings["FinPeriode"]) + lstRpssOriginale[Convert.ToInt32(noLigne) - 1]);
                        numLigneControle++;
                    }
                    lstLigneARecuperer.Clear();
                }

                // An empty Ehpa file is created when absent, because GenerationFichierSecurise
                // lists it for the native routine.
                if (!File.Exists(_archive.FichierEhpa))
                {
                    sw2 = new StreamWriter(_archive.FichierEhpa);
                }
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                if (sw != null)
                {
                    sw.Close();
                }

                if (sw2 != null)
                {
                    sw2.Close();
                }

                if (sr2 != null)
                {
                    sr2.Close();
                }
            }
        }

        /// <summary>
        /// Draws candidates in random order until their summed days reach PctNbJ percent of all
        /// candidate days for AnneeSor. The target is rounded up: 1234 days at 5% gives
        /// 1234*5/100.0 = 61.7, so 62. The test follows each addition, so the last draw may
        /// overshoot, and one candidate is taken even for a zero target. Returns distinct NUMSEJA
        /// values and appends stay numbers to _lstNumSEJOUR.
        /// </summary>
        private List<string> TirageAuSort(int PctNbJ)
        {
            try
            {
                int nbJournee = (int)Math.Ceiling((_base.SelectionCount(String.Format(Requete.NB_TOT_JOURNEE_CANDIDAT, AnneeSor)) * PctNbJ) / 100.0);


                int totalJournee = 0;

                List<string> lstSejoursTires = new List<string>();

                List<InfoCand> lstCand = TransformeEnListCand(_base.Selection(string.Format(Requete.SELECT_CANDIDATS, AnneeSor)));

                // Distinct drops repeated indexes so that no candidate is counted twice; the loop
                // ends once the target is met or the sequence runs out.
                foreach (int i in StrongRandomNumber.Between(0, lstCand.Count - 1).Distinct())
                    {
                        totalJournee += lstCand[i].NbJ;
                        lstSejoursTires.Add(lstCand[i].NUMSEJA);
                        _lstNumSEJOUR.Add(lstCand[i].NUMSEJOUR);
                        if (totalJournee >= nbJournee) break;
                    
                }





                // Duplicate NUMSEJA values are removed from the result only; _lstNumSEJOUR keeps
                // every entry.
                return lstSejoursTires.Distinct().ToList();
            }
            catch (Exception)
            {
                
                throw;
            }

        }

        /// <summary>
        /// Keeps the first column of each row as text; a null first cell throws
        /// NullReferenceException.
        /// </summary>
        private List<string> TransformeEnListString(List<List<object>> list)
        {
            List<string> lst = new List<string>();
            try
            {
                foreach (List<object> obj in list)
                {
                    lst.Add(obj[0].ToString());
                }
            }
            catch (Exception)
            {
                throw;
            }

            return lst;
        }

        /// <summary>
        /// Maps each row by position: column 0 to NUMSEJA, 1 to the day count and 2 to NUMSEJOUR,
        /// so SELECT_CANDIDATS must return them in that order. A day count that does not convert to
        /// an int throws.
        /// </summary>
        private List<InfoCand> TransformeEnListCand(List<List<object>> list)
        {
            List<InfoCand> lst = new List<InfoCand>();
            try
            {
                foreach (List<object> obj in list)
                {
                    lst.Add(new InfoCand { NUMSEJA = obj[0].ToString(), NbJ = Convert.ToInt32(obj[1]), NUMSEJOUR = obj[2].ToString() });
                }
            }
            catch (Exception)
            {
                throw;
            }

            return lst;
        }

        #endregion Methodes
    }
}

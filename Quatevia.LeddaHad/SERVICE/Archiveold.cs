using System;
using System.Collections;
using System.Linq;
using System.IO;
using Quatevia.Outils.ZipLib;
using Quatevia.ePOP3;
using Quatevia.ePOP3.Tools;
using Quatevia.ePOP3.Shared;
using Quatevia.ePmsiInfo;
using Quatevia.ControlIntegrite;
using Quatevia.LeddaHad.Common;

namespace Quatevia.LeddaHad.SERVICE
{
    /// <summary>
    /// Classe de traitement de l'archive PMSI.
    /// </summary>
    public class Archiveold
    {

        #region Propriètes
        string _nomArchive = null;
        string _nofiness = null;
        string _annee = null;
        string _periode = null;
        string _repertoireArchive = null;
        string _repertoireTravailSignature = null;
        string _signatureArchive = null;
        string _fichierrpss = null;
        string _fichierrapss = null;
        string _fichiertra = null;
        string _fichierehpa = null;

        #region NomArchive
        /// <summary>
        /// Obtient le nom de l'archive PMSI déterminé par LocaliserArchive()
        /// </summary>
        public string NomArchive
        {
            get
            {
                return _nomArchive;
            }
            set
            {
                _nomArchive = value;
            }
        }
        #endregion

        #region NoFiness
        /// <summary>
        /// Définit le numéro FINESS de l'établissement
        /// </summary>
        public string NoFiness
        {
            set
            {
                _nofiness = value;
            }
        }
        #endregion

        #region Annee
        /// <summary>
        /// Définit l'année du PMSI
        /// </summary>
        public string Annee
        {
            set
            {
                _annee = value;
            }
        }
        #endregion

        #region Periode
        /// <summary>
        /// Definit la période PMSI
        /// </summary>
        public string Periode
        {
            set
            {
                _periode = value;
            }
        }
        #endregion

        #region RepertoireArchive
        /// <summary>
        /// Définit le répertoire des archives PMSI
        /// </summary>
        public string RepertoireArchive
        {
            set
            {
                _repertoireArchive = value;
            }
        }
        #endregion

        #region RepertoireTravailSignature
        /// <summary>
        /// Définit le répertoire de travail de la signature.
        /// </summary>
        public string RepertoireTravailSignature
        {
            set
            {
                _repertoireTravailSignature = value;
            }
        }
        #endregion
        
        #region SignatureArchive
        /// <summary>
        /// Obtient la nom de l'archive pour la plateforme e-PMSI
        /// </summary>
        public string SignatureArchive
        {
            get
            {
                return _signatureArchive;
            }
        }
        #endregion

        #region FichierRpss
        /// <summary>
        /// Obtient le fichier RPSS de l'archive.
        /// </summary>
        public string FichierRpss
        {
            get
            {
                return _fichierrpss;
            }
        }
        #endregion

        #region FichierRapss
        /// <summary>
        /// Obtient le fichier RAPSS de l'archive.
        /// </summary>
        public string FichierRapss
        {
            get
            {
                return _fichierrapss;
            }
        }
        #endregion

        #region FichierTra
        /// <summary>
        /// Obtient le fichier tra de l'archive.
        /// </summary>
        public string FichierTra
        {
            get
            {
                return _fichiertra;
            }
        }
        #endregion

        #region FichierEhpa
        /// <summary>
        /// Obtient le fichier ehpa de l'archive.
        /// </summary>
        public string FichierEhpa
        {
            get
            {
                return _fichierehpa;
            }
        }
        #endregion

        #region Signaturefichier
        string _signaturefichier = null;

        /// <summary>
        /// Accesseur de la signature du(es) fichier a traiter
        /// </summary>
        public string Signaturefichier
        {
            get { return _signaturefichier; }
            set { _signaturefichier = value; }
        }

        #endregion

        #region Statut PSY SSR soins
        string _statutEtablissement = null;

        /// <summary>
        /// Accesseur pour le statut d'un établissement(=enumClasseEtab)
        /// Il est indispensable pour retrouver l'archive PMSI correspondant à
        /// la dernière transmission sur le serveur e-Pmsi.
        /// </summary>
        public string StatutEtablissement
        {
            get { return _statutEtablissement; }
            set { _statutEtablissement = value; }
        }

        #endregion

        #region Informations PMSI
        Hashtable _infosPmsi = null;
        /// <summary>
        /// Obtient les informations de la plateforme e-Pmsi concernant l'archive PMSI courante.
        /// </summary>
        public Hashtable InfoPMSI
        {
            get
            {
                return _infosPmsi;
            }
        }
        #endregion

        #endregion

        #region Méthodes publiques

        #region LocaliserArchiveSign
        /// <summary>
        /// Localise l'archive PMSI donnée en paramètre.
        /// Le chemin du PMSI détenus par le serveur est mis à jour.
        /// Si cette méthode renvoi false :
        /// - le numéro d'archive doit être indiqué.
        /// - le chemin du dossier contenant les archives n'a pas été défini.
        /// </summary>    
        /// <param name="strFile">Le nom du fichier d'archive a rechercher (avec le chemin complet)</param>
        /// <returns>Retourne false si l'archive n'a pas été localisée car inexistante ou défectueuse</returns>
        public bool LocaliserArchiveSign(string strFile)
        {
            _nomArchive = string.Empty;
            try
            {
                // TestArchive unpacks both halves of the pair into the working directory, which
                // GetFilesToProcess then reads; the order of these two calls must stay.
                if (TestArchive(strFile))
                {
                    // The stored name drops the ".in.zip" suffix so the matching ".out.zip" and
                    // other names can be built from it.
                    _nomArchive = strFile.Substring(0, strFile.LastIndexOf(".in.zip"));
                    GetFilesToProcess();
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (System.Exception e)
            {
                throw new LeddaException(e.Message, e, "LocateArchive");
            }

        }
        #endregion

        #region LocaliserArchive
        /// <summary>
        /// Localise l'archive PMSI depuis les champs NoFiness, repertoireArchive, Periode & Annee.
        /// Le chemin du PMSI détenus par le serveur est mis à jour.
        /// Si cette méthode renvoi false :
        /// - le numéro d'archive doit être indiqué.
        /// - le chemin du dossier contenant les archives n'a pas été défini.
        /// </summary>    
        /// <returns>Retourne false si l'archive PMSI n'est pas ou plus disponible.</returns>
        public bool LocaliserArchive()
        {
            _nomArchive = string.Empty;

            try
            {
                // ChargerInfoPMSI overwrites _nomArchive with the name reported by the platform,
                // or "KO" when none is reported; the search pattern below is built from that
                // value.
                if (!ChargerInfoPMSI(_nofiness, Convert.ToInt32(_annee), Convert.ToInt32(_periode), _statutEtablissement))
                {
                    throw new Exception("Problème de connexion à la plateforme e-PMSI, veuillez réessayer plus tard ChargerInfoPMSI");
                }

                //on peut traiter plusieur archive par periode
                string motifArchive = string.Format("{0}.in.zip", _nomArchive); 

                // With "KO" the pattern looks for "KO.in.zip", so in practice no archive is found
                // and the method returns false rather than throwing.
                foreach (string curFile in Directory.GetFiles(_repertoireArchive, motifArchive))
                {
                    // The first pair that unpacks and has its ".out.zip" wins; later matches are
                    // not looked at.
                    if (TestArchive(curFile))
                    {
                        _nomArchive = curFile.Substring(0, curFile.LastIndexOf(".in.zip"));
                        GetFilesToProcess();
                        return true;
                    }
                }
                return false;
            }
            catch (System.Exception e)
            {
                throw new LeddaException(e.Message, e, "LocateArchive");
            }
        }
        #endregion

        #endregion

        #region Méthodes Privées

        #region ChargerInfoPMSI
        /// <summary>
        /// Recupere les informations à propos de l'archive PMSI passé en parametre (operation de SingleSignOn)
        /// </summary>
        /// <param name="finess">Le numéro FINESS de l'établissement dont on veut recevoir les informations sur la plateforme PMSI.</param>
        /// <param name="annee">Année PMSI</param>
        /// <param name="periode">Période PMSI. En SSR, elle peut aller de 1 à 12</param>
        /// <returns>True si les informations recupere</returns>
        private bool ChargerInfoPMSI(string finess, int annee, int periode, string statut)
        {
            try
            {
                ParamInfoPMSI param = new ParamInfoPMSI();
                _infosPmsi = new Hashtable();

                param.Annee = annee;
                param.Finess = finess;
                param.Periode = periode;

                param.ChampDuPMSI = EnumParamEpmsi.ChampPMSI.MCO_SSR_HAD;

                // Only the exact lowercase "oqn" selects PSY_SSR; any other value, including other
                // casing, falls to DG. A null statut throws here.
                if (statut.ToString() == "oqn")
                {
                    param.StatutEtablissement = EnumParamEpmsi.StatutEtab.PSY_SSR;
                }
                else
                {
                    param.StatutEtablissement = EnumParamEpmsi.StatutEtab.DG;
                }

                //on ajoute les parametres de connexions a la plateforme ePmsi 
                GetInfoPMSI info = new GetInfoPMSI(param);

                EPOPClientConfiguration configClient = new EPOPClientConfiguration();
                configClient.LoadFromFile();

                // connexion aux serveurs 
                Basket depot = new Quatevia.ePOP3.Basket(string.Empty);
                try
                {
                    if (configClient.DirectConnect)
                    {
                        depot.Connect(configClient.EpmsiURL, configClient.EpmsiUser, configClient.EpmsiPassword,
                            configClient.UseProxy, configClient.ProxyHost, configClient.ProxyPort,
                            configClient.UseProxyAutentification, configClient.ProxyUser, configClient.ProxyPassword);
                    }
                    else
                    {
                        depot.Connect(configClient.EpopServerIP, configClient.EpopServerPort,
                            configClient.EpmsiUser, configClient.EpmsiPassword, configClient.EncryptTransmission);
                    }
                    // Any connection or URL test failure propagates and is rewrapped below, so
                    // this method never returns false; the caller's false branch is not reached
                    // from here.
                    depot.Transmitter.TestURL();
                }
                catch
                {
                    throw;
                }
                if (configClient.UseProxy)
                {
                    info.ProxyParam = Library.CreateProxy(configClient.UseProxy, configClient.ProxyHost, configClient.ProxyPort, configClient.UseProxyAutentification, configClient.ProxyUser, configClient.ProxyPassword);
                }

                _infosPmsi = info.InfosPMSI;
                _signatureArchive = info.SignatureArchive;

                _nomArchive = string.Empty;
                // Missing infos or a missing NOM_ARCHIVE key gives the marker "KO" instead of an
                // empty name.
                if (_infosPmsi != null && _infosPmsi.Contains("NOM_ARCHIVE"))
                {
                    _nomArchive = _infosPmsi["NOM_ARCHIVE"].ToString();
                }
                else
                {
                    _nomArchive = "KO";
                }
                return true;
            }
            catch (System.Exception e)
            {
                // The original exception type and stack are lost; only the message, with the
                // method name appended, is kept.
                throw new System.Exception(e.Message + "ChargerInfoPMSI");
            }
        }
        #endregion

        #region TestArchive
        private bool TestArchive(string fic)
        {
            try
            {
                // Création du répertoire de travail sur chaque entrée de TestArchive
                if (!Directory.Exists(_repertoireTravailSignature))
                {
                    Directory.CreateDirectory(_repertoireTravailSignature);
                }
                // Only files are removed, subdirectories stay, so the working directory holds just
                // the contents of the pair about to be unpacked.
                DeleteDirContent(_repertoireTravailSignature);
                DeCompArch(fic, _repertoireTravailSignature);

                // Both halves unpack into the same directory, so a file present in both ends with
                // the ".out.zip" copy if the unzip overwrites.
                string ficOut = fic.Substring(0, fic.LastIndexOf(".in.zip")) + ".out.zip";
                if (File.Exists(ficOut))
                {
                    DeCompArch(ficOut, _repertoireTravailSignature);
                }
                else
                {
                    // The ".in.zip" has already been unpacked when its ".out.zip" is missing, so
                    // the working directory is left holding partial content.
                    return false;
                }

                return true;
            }
            catch (System.Exception e)
            {
                throw new LeddaException(e.Message, e, "TestArchive");
            }
        }
        #endregion

        #region DeCompArch
        private void DeCompArch(string fic, string RepArch)
        {
            try
            {
                QuateviaZipNetLib arc = new QuateviaZipNetLib();
                arc.ZipFileName = fic;
                arc.OutputFolder = RepArch;
                arc.Unzip();
            }
            catch (System.Exception e)
            {
                throw new LeddaException(e.Message, e, "DeCompArch");
            }
        }
        #endregion

        #region DeleteDirContent
        private void DeleteDirContent(string DirName)
        {
            try
            {
                foreach (string curFile in Directory.GetFiles(DirName))
                {
                    // Clearing attributes first lets read-only files extracted from archives be
                    // deleted.
                    File.SetAttributes(curFile, FileAttributes.Normal);
                    File.Delete(curFile);
                }
            }
            catch (System.Exception e)
            {
                throw new LeddaException(e.Message, e, "DeleteDirContent");
            }
        }
        #endregion

        #region GetFilesToProcess
        private void GetFilesToProcess()
        {
            try
            {
                // When several files share a suffix, the last one returned by the listing is kept;
                // a field with no match stays null.
                _fichierrapss = _fichierrpss = _fichierehpa = _fichiertra = null;
                foreach (string curFile in Directory.GetFiles(_repertoireTravailSignature))
                {
                    FileInfo fi = new FileInfo(curFile);

                    if (fi.Name.EndsWith(Parametrage.FICHIER_RAPSS))
                    {
                        _fichierrapss = curFile;
                    }
                    if (fi.Name.EndsWith(Parametrage.FICHIER_RPSS))
                    {
                        _fichierrpss = curFile;
                    }
                    if (fi.Name.EndsWith(Parametrage.FICHIER_EHPA))
                    {
                        _fichierehpa = curFile;
                    }
                    if (fi.Name.EndsWith(".tra"))
                    {
                        _fichiertra = curFile;
                    }
                }

                if (!File.Exists(_fichierehpa))
                {
                    // The fallback path is concatenated without a separator, so the working
                    // directory setting must end with a backslash for it to land inside that
                    // directory.
                    _fichierehpa = _repertoireTravailSignature + "conv.ehpa.txt";
                }

                CalcSignFiles2Proc();
            }
            catch (System.Exception e)
            {
                throw e;
            }
        }
        #endregion

        #region CalcSignFiles2Proc
        private void CalcSignFiles2Proc()
        {
            try
            {
                // The signature covers only the RPSS and RAPSS files, in that order; the tra and
                // ehpa files do not affect it.
                string[] filesToSign = (_fichierrpss + ";" + _fichierrapss).Split(";".ToCharArray());
                _signaturefichier = ControlIntegrite.ControlIntegrite.CalculVersion(filesToSign);
            }
            catch (System.Exception e)
            {
                throw e;
            }

        }
        #endregion

        #endregion
    }
}

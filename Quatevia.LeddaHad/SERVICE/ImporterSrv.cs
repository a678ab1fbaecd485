/*
 * Queries the e-PMSI platform for the archive name and signature of one establishment, year and
 * period, then looks for the matching archive pair in a local backup folder. ChargerInfoPMSI fills
 * the three private fields, reaching the platform either directly or through an ePOP server
 * depending on the client configuration read from file. The NomArchivePMSI and
 * SignatureArchivePMSI getters throw until a load has stored a non-empty value, so ChargerInfoPMSI
 * must run first. RecupereFichierValiderEPmsi chains the load and the search, and turns each
 * failure into a LeddaInfoException or LeddaException titled "Import données PMSI".
 */
using System;
using Quatevia.ePmsiInfo;
using System.Collections;
using Quatevia.ePOP3;
using Quatevia.ePOP3.Shared;
using Quatevia.ePOP3.Tools;
using Quatevia.LeddaHad.Common;

namespace Quatevia.LeddaHad.SERVICE
{
    public class ImporterSrv
    {
        #region Variables
        /// <summary>
        /// Handed to Archive as its temporary folder; stays null unless RepTrav is set before
        /// RecupereFichierValiderEPmsi.
        /// </summary>
        private string _repTrav = null;
        /// <summary>
        /// Written only by ChargerInfoPMSI: the archive name from the platform, or "KO" when the
        /// platform gives none.
        /// </summary>
        private string _nomArchivePMSI = null;
        /// <summary>
        /// Can be null after a load when the platform returns no table.
        /// </summary>
        private Hashtable _infosPmsi;
        /// <summary>
        /// Written only by ChargerInfoPMSI, copied from GetInfoPMSI.SignatureArchive, which may
        /// return "KO".
        /// </summary>
        private string _signatureArchivePMSI = null;
        #endregion

        #region Propriétés

        /// <summary>
        /// Définition du répertoire temporaire de travail.
        /// </summary>
        public string RepTrav
        {
            get { return _repTrav; }
            set { _repTrav = value; }
        }
        
        /// <summary>
        /// Nom de l'archive PMSI a destination de e-PMSI
        /// </summary>
        public string NomArchivePMSI
        {
            get
            {
                if (string.IsNullOrEmpty(_nomArchivePMSI))
                {
                    // "KO" is not empty, so once a load has run this getter returns "KO" rather
                    // than throwing.
                    throw new Exception("Il faut charger les infos PMSI avec la méthode ChargerInfoPMSI");
                }
                return _nomArchivePMSI;
            }
        }
        
        /// <summary>
        /// Informations recupèré sur la plateforme e-Pmsi, concernant l'archive PMSI courante.
        /// </summary>
        public Hashtable InfoPMSI
        {
            get
            {
                return _infosPmsi;
            }
        }

        /// <summary>
        /// Platform signature of the last archive sent; throws like NomArchivePMSI while no load
        /// has stored a non-empty value.
        /// </summary>
        public string SignatureArchivePMSI
        {
            get
            {
                if (string.IsNullOrEmpty(_signatureArchivePMSI))
                {
                    throw new Exception("Il faut charger les infos PMSI avec la méthode ChargerInfoPMSI");
                }
                return _signatureArchivePMSI;
            }
        }
        #endregion

        #region Méthodes publiques

        #region ChargerInfoPMSI

        /// <summary>
        /// Recupere les informations à propos de l'archive PMSI passé en parametre (operation de SingleSignOn)
        /// </summary>
        /// <param name="finess">Le numéro FINESS de l'établissement dont on veut recevoir les informations sur la plateforme PMSI.</param>
        /// <param name="annee">Année PMSI</param>
        /// <param name="periode">Période PMSI. En SSR, elle peut aller de 1 à 12</param>
        /// <returns>True si les informations recupere</returns>
        public bool ChargerInfoPMSI(string finess, int annee, int periode, string statut)
        {
            try
            {
                ParamInfoPMSI param = new ParamInfoPMSI();
                // On a false return this empty table stays in place, while the archive name and
                // signature keep their values from any earlier load.
                _infosPmsi = new Hashtable();

                param.Annee = annee;
                param.Finess = finess;
                param.Periode = periode;

                param.ChampDuPMSI = EnumParamEpmsi.ChampPMSI.MCO_SSR_HAD;
                
                // A null statut fails here and reaches the outer catch, which wraps it in a
                // LeddaException; any value other than "oqn" gives DG.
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
                    // DirectConnect picks a direct HTTP connection with the proxy settings;
                    // otherwise the ePOP server address, port and encryption flag are used.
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
                    depot.Transmitter.TestURL();
                }
                catch
                {
                    // Any connection or URL test failure gives false instead of an exception;
                    // RecupereFichierValiderEPmsi turns that into a LeddaInfoException asking to
                    // retry later.
                    return false;
                }
                // The proxy is only attached to the query object when the configuration enables
                // it, after the connection test has passed.
                if (configClient.UseProxy)
                {
                    info.ProxyParam = Library.CreateProxy(configClient.UseProxy, configClient.ProxyHost, configClient.ProxyPort, configClient.UseProxyAutentification, configClient.ProxyUser, configClient.ProxyPassword);
                }

                _infosPmsi = info.InfosPMSI;
                _signatureArchivePMSI = info.SignatureArchive;

                _nomArchivePMSI = string.Empty;
                // Both a missing table and a missing NOM_ARCHIVE key give the "KO" marker, so a
                // successful load never leaves the name empty unless the stored value itself
                // prints as empty.
                if (_infosPmsi != null)
                {
                    if (_infosPmsi.Contains(GetInfoPMSI.enumValeurCle.NOM_ARCHIVE.ToString()))
                    {
                        _nomArchivePMSI = _infosPmsi[GetInfoPMSI.enumValeurCle.NOM_ARCHIVE.ToString()].ToString();
                    }
                    else
                    {
                        _nomArchivePMSI = "KO";
                    }
                }
                else
                {
                    _nomArchivePMSI = "KO";
                }
                return true;
            }
            catch (System.Exception e)
            {
                // Anything else, including a configuration that cannot be loaded, reaches the
                // caller as a LeddaException tagged "ChargerInfoPMSI".
                throw new LeddaException(e, "ChargerInfoPMSI");
            }
        }
        #endregion

        #region Méthodes
        /// <summary>
        /// Recupère le nom de l'archive PMSI valide sur le serveur e-PMSI pour l'année,
        /// la période et le finess donné, verifie son integrité, la télécharge, la décompresse,
        /// puis controle sa signature (fichiers RAPSS.txt, RPSS.txt, ...)
        /// </summary>
        /// <param name="finess">FINESS de l'établissement</param>
        /// <param name="annee">Année PMSI</param>
        /// <param name="periode">Période PMSI</param>
        /// <param name="statut">Définition de la classe de l'établissement :
        /// 'oqn' pour PSY-SSR, sinon DG
        /// </param>
        /// <param name="champpmsi">Le champ de la bdd arrimage (cf enumChampPMSI)</param>
        /// <param name="dossiersauvegardePMSI">contient les archives pmsi</param>
        /// <param name="dossiersauvegardeLAMBDA">contient les archives Lambda</param>
        /// <returns>Retourne le nom de l'archive PMSI valide trouve sur le serveur e-PMSI</returns>
        public string RecupereFichierValiderEPmsi(string finess, int annee, int periode, string statut,
                        string champpmsi, string dossiersauvegardePMSI, string dossiersauvegardeLAMBDA)
        {
            Archive EpmsiBk = null;
            string BkFileName = null;
            try
            {
                // Only periods 12 and 0 are looked up; any other period skips everything and
                // returns null.
                if (periode == 12 || periode == 0)
                {
                    if (!ChargerInfoPMSI(finess, annee, periode, statut))
                    {
                        throw new LeddaInfoException("Problème de connexion à la plateforme, veuillez réessayer plus tard");
                    }
                    // Used only in error messages: for year 2016 and period 12 it gives
                    // "<finess>.2016.12", shown as the expected "<prefix>.*.in.zip" and
                    // "<prefix>.*.out.zip" names.
                    string prefixearchivepmsipourlamda = finess + "." + annee + "." + periode;

                    string descriptionParametrage = "";
                    string valeurStatut = "";
                    if (statut.ToString() == "oqn")
                    {
                        valeurStatut = "ex-OQN";
                    }
                    else
                    {
                        valeurStatut = "ex-DG";
                    }

                    descriptionParametrage = "Finess " + finess + " - Période " + periode + " - Statut " + valeurStatut + ".";
                    string infoRecherche = "PAPRICA";
                    // An empty signature makes the getter throw a plain Exception, which ends as a
                    // LeddaException from the outer catch, not as this info message.
                    if (SignatureArchivePMSI == "KO")
                    {
                        throw new LeddaInfoException("Il n'y a pas de données transmises sur la plateforme qui correspond à votre paramétrage :\n" + descriptionParametrage);
                    }

                    EpmsiBk = new Archive();
                    EpmsiBk.DossierSauvegarde = dossiersauvegardePMSI;
                    EpmsiBk.RepertoireTmp = this._repTrav;
                    try
                    {
                        // The four suffixes are handed to Archive before the search.
                        EpmsiBk.ExtensionsFiltrees = "err.txt;log.txt;dif.txt;lamda.info".Split(';');
                        // Both values are read through the guarded getters, so an empty name or
                        // signature throws here.
                        BkFileName = EpmsiBk.SearchBackUpFile(finess, annee.ToString(), periode.ToString(), SignatureArchivePMSI, NomArchivePMSI);
                    }
                    catch (EPmsiInfoException e)
                    {
                        string Mess = "";
                        // Each EPmsiInfoException code is mapped to a user message, and any other
                        // code passes its own message through.
                        if (e.CodeErreur == EPmsiInfoException.CodErreur.RepertoireArchiveNonDefini)
                        {
                            Mess = "Vous devez sélectionner le répertoire de vos « archives PMSI » " + infoRecherche;
                        }
                        else if (e.CodeErreur == EPmsiInfoException.CodErreur.AucunFichierTrouve)
                        {
                            Mess = "Le dossier indiqué ne comporte aucune « archive PMSI » composée de 2 fichiers nommés '" + prefixearchivepmsipourlamda +
                                ".*.in.zip' et '" +
                                        prefixearchivepmsipourlamda + ".*.out.zip'";
                        }
                        else if (e.CodeErreur == EPmsiInfoException.CodErreur.FichierArchiveManquant ||
                            e.CodeErreur == EPmsiInfoException.CodErreur.FichiersArchivesManquant)

                            {
                            if (NomArchivePMSI != string.Empty)
                            {
                                Mess = "Le dossier indiqué ne comporte pas l' « archive PMSI » qui correspond à la dernière transmission sur la plateforme : " + NomArchivePMSI + ".*.zip";
                                // The Lamda hint is added only when the year is exactly 2016 and
                                // the status string is exactly "dgf".
                                if (annee == 2016 && statut == "dgf")
                                {
                                    Mess += "\n\n NB : Si un traitement Lamda a été effectué pour la période,"
                                                + " il vous faudra indiquer l'archive Lamda correspondante.";
                                }
                            }
                            else 
                            {
                                Mess = "Le dossier indiqué ne comporte pas l' « archive PMSI » qui correspond à la dernière transmission sur la plateforme .";
                            }
                        }
                        else
                        {
                            Mess = e.Message;
                        }
                        // Thrown from inside the catch block, so the sibling catch below does not
                        // see it; it reaches the outer LeddaInfoException handler with its title
                        // already set.
                        throw new LeddaInfoException(Mess, "Import données PMSI");
                    }
                    catch (System.Exception e)
                    {
                        // Any other failure of the search loses its info status and becomes a
                        // LeddaException.
                        throw new LeddaException(e.Message, "Import données PMSI");
                    }
                    if (string.IsNullOrEmpty(BkFileName))
                    {
                        // A plain Exception, so the outer handler wraps it as a LeddaException
                        // rather than an info message.
                        throw new Exception(Message.ARCHIVE_INTROUVABLE);
                    }
                }
                return BkFileName;
            }
            catch (LeddaInfoException ie)
            {
                // Info exceptions raised without a title, such as the connection and no data
                // messages above, get the default title here before being rethrown.
                if (string.IsNullOrEmpty(ie.TitreFenetre))
                {
                    ie.TitreFenetre = "Import données PMSI";
                }
                throw ie;
            }
            catch (System.Exception e)
            {
                // Every other exception, including those raised by the guarded getters, is wrapped
                // in a LeddaException with the import title.
                throw new LeddaException(e, "Import données PMSI");
            }
        }
        #endregion

        #endregion
    }
}

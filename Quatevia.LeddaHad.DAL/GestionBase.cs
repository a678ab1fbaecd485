/*
 * Works on one SQLite database file in the user's application-data folder, and offers table
 * checks, bulk imports from text files, raw SQL writes and reads. Each public operation follows
 * the same cycle. ConnectionBase, or CreationBase when the file is missing, opens a connection
 * into the shared _connexion field, and a command is built in _cmd. Writes run inside a
 * transaction that is either committed or rolled back, and a finally block disposes the command
 * and closes the connection. Every call reassigns these public fields, so overlapping calls on one
 * instance share them. Most failures are wrapped in a LeddaException and rethrown, but the
 * connect, create, delete and table-check helpers keep them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Configuration;
using System.IO;
using Quatevia.LeddaHad.Common;

namespace Quatevia.LeddaHad.DAL
{
    public class GestionBase
    {
        /// <summary>
        /// The path is built by plain concatenation of the application-data folder, REPBDD and
        /// NOM_BD, so the configured values must carry their own directory separators; CreationBase
        /// creates only the folder part (the first two pieces).
        /// </summary>
        private static string _repbdd = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + ConfigurationSettings.AppSettings["REPBDD"] + ConfigurationSettings.AppSettings["NOM_BD"];
        /// <summary>
        /// New=True lets the provider create the database file on open; only CreationBase uses this
        /// string, while ConnectionBase uses the New=False one below for an existing file.
        /// </summary>
        private static string _strconnexionNew = "Data Source=" + _repbdd + ";Version=3;New=True;Compress=True;";
        private static string _strconnexion = "Data Source=" + _repbdd + ";Version=3;New=False;Compress=True;";

        /// <summary>
        /// Reassigned by each operation to a fresh connection and closed in its finally block;
        /// CreationBase alone leaves it open for its caller.
        /// </summary>
        public SQLiteConnection _connexion = null;
        public SQLiteCommand _cmd = null;
        /// <summary>
        /// Set only by Selection; SelectionScalar also closes whatever reader it still references.
        /// </summary>
        public SQLiteDataReader _datareader = null;

        public SQLiteTransaction _SQLiteTransaction = null;

        public GestionBase()
        {
        }

        /// <summary>
        /// Opens _connexion on the existing file. Failures are passed to a new LeddaException that
        /// is not thrown, so this method returns normally and the caller carries on with _connexion
        /// as it was left.
        /// </summary>
        private void ConnectionBase()
        {
            try
            {
                if (String.IsNullOrEmpty(_strconnexion))
                {
                    throw new Exception(MessageErreur.ERR_CONFIG_BASE);
                }
                _connexion = new SQLiteConnection(_strconnexion);
                if (_connexion == null)
                {
                    throw new Exception(MessageErreur.ERR_CNX_BASE);
                }
                _connexion.Open();
            }
            catch (Exception ex)
            {
                new LeddaException(ex.Message, ex, "ConnectionBase()" + _strconnexion);
            }
        }

        /// <summary>
        /// Makes sure the folder exists, then opens _connexion with New=True so that the file is
        /// created. The connection stays open: VerificationTableExist and CreationNouvelleTable
        /// close it in their finally blocks. Errors are wrapped in a LeddaException and not
        /// rethrown.
        /// </summary>
        public void CreationBase()
        {
            try
            {
                if (!Directory.Exists(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + ConfigurationSettings.AppSettings["REPBDD"]))
                {
                    Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + ConfigurationSettings.AppSettings["REPBDD"]);
                }
                if (String.IsNullOrEmpty(_strconnexionNew))
                {
                    throw new Exception(Quatevia.LeddaHad.DAL.MessageErreur.ERR_CONFIG_BASE_NEW);
                }
                _connexion = new SQLiteConnection(_strconnexionNew);
                if (_connexion == null)
                {
                    throw new Exception(Quatevia.LeddaHad.DAL.MessageErreur.ERR_CNX_BASE_NEW);
                }
                _connexion.Open();
            }
            catch (Exception ex)
            {
                new LeddaException(ex.Message, ex, "CreationBase()" + _strconnexionNew);
                
            }
        }
        /// <summary>
        /// Returns true also when there is no file to delete, and false, without rethrowing, when
        /// File.Delete throws.
        /// </summary>
        public Boolean SuppressionBase()
        {
            try
            {
                if (File.Exists(_repbdd))
                {
                    File.Delete(_repbdd);
                }
                return true;
            }
            catch (Exception ex)
            {

                new LeddaException(ex.Message, ex, "SuppressionBase()");
                return false;
            }
         
              
        }
        /// <summary>
        /// Vérification que la table exite ou non 
        /// </summary>
        /// <param name="NomTable"></param>
        /// <returns></returns>
        public bool VerificationTableExist(String NomTable)
        {
            bool res = false;
            try
            {
                // Opens the existing base or creates an empty one, so checking for a table on a
                // fresh install also creates the database file.
                if (VerificationBaseExist())
                {
                    ConnectionBase();
                }
                else
                {
                    CreationBase();
                }
                _cmd = _connexion.CreateCommand();
                // sqlite_master lists the schema objects; the table name is bound as a parameter,
                // and ExecuteScalar returns null when no row matches, which gives false.
                _cmd.CommandText = "SELECT name FROM sqlite_master WHERE type='table' AND name=@NomTable";
                _cmd.Parameters.AddWithValue("@NomTable", NomTable);
                if (_cmd.ExecuteScalar() == null)
                {
                    res = false;
                }
                else
                {

                    res = true;

                }
            }
            catch (Exception ex)
            {

                // Errors are wrapped in a LeddaException and reported as false, the same result as
                // a missing table.
                new LeddaException(ex.Message, ex, _cmd.CommandText);
                res = false;
            }
            finally
            {
                if (_cmd != null)
                {
                    _cmd.Dispose();
                }
                if (_connexion != null)
                {
                    _connexion.Close();
                }
            }

            return res;

        }
        /// <summary>
        /// Vérification que la base existe 
        /// </summary>
        /// <returns></returns>
        public bool VerificationBaseExist()
        {
            bool res = false;
            try
            {
                // Only the presence of the file is checked, not whether it holds a valid database
                // or any table.
                if (File.Exists(_repbdd))
                {
                    res = true;
                }

            }
            catch (Exception ex)
            {

                new LeddaException(ex.Message, ex, "VérificationBaseExist()" + _repbdd);
                throw ex;
            }
            return res;
        }
        /// <summary>
        /// Création d'une nouvelle table
        /// </summary>
        /// <param name="Requete"></param>
        /// <returns></returns>
        public bool CreationNouvelleTable(String Requete)
        {
            bool res = false;
            try
            {
                // Same open-or-create step as VerificationTableExist, so a CREATE statement on a
                // missing base first creates the file.
                if (VerificationBaseExist())
                {
                    ConnectionBase();
                }
                else
                {
                    CreationBase();
                }
                _cmd = _connexion.CreateCommand();
                _cmd.CommandText = Requete;
                // Requete runs as given, outside any transaction and without parameters; any SQL
                // error is wrapped and rethrown.
                _cmd.ExecuteNonQuery();
                res = true;

            }
            catch (Exception ex)
            {
                new LeddaException(ex.Message, ex, Requete);
                throw ex;
            }
            finally
            {
                if (_cmd != null)
                {
                    _cmd.Dispose();
                }
                if (_connexion != null)
                {
                    _connexion.Close();
                }
            }
            return res;
        }
        /// <summary>
        /// Insertion d'un fichier dans la base
        /// </summary>
        /// <param name="Requete"></param>
        /// <param name="reader"></param>
        /// <param name="listType"></param>
        /// <returns></returns>
        public bool InsertionParFichier(String Requete, StreamReader reader, List<DbType> listType)
        {
            // Declared outside the try so that catch and finally can roll back and dispose it, and
            // stay null-safe when BeginTransaction was never reached.
            SQLiteTransaction transaction = null;

            bool res = false;
            try
            {
                ConnectionBase();
                // The whole file goes in one transaction, so the first failing line rolls back
                // every line already inserted.
                transaction = _connexion.BeginTransaction();

                _cmd = _connexion.CreateCommand();

                // Parameters are unnamed and bound by position, one per listType entry, so the
                // placeholders in Requete must follow the same column order.
                for (int i = 0; i < listType.Count; i++)
                {
                    SQLiteParameter param = new SQLiteParameter();
                    param.DbType = listType[i];
                    _cmd.Parameters.Add(param);
                }
                _cmd.CommandText = Requete;
                String ligne = "";
                // Each text line becomes one row; the same command is reused and only the
                // parameter values are overwritten per line.
                while ((ligne = reader.ReadLine()) != null)
                {
                    // Fields are split on ';' alone, with no quoting, so a value that contains a
                    // semicolon shifts every later field.
                    String[] champs = ligne.Split(";".ToCharArray());                  
                    int compteur = 0;
                    // A line with more fields than listType throws on listType[compteur] and rolls
                    // back everything. A line with fewer fields gets its missing fields as blank
                    // ones.
                    foreach (String val in champs)
                    {
                        // Blank non-string fields become NULL, while blank string fields keep the
                        // empty string; any other value is sent as trimmed text under the
                        // parameter's DbType. For example, types Int32, Int32, String and the line
                        // "12; ;abc" give "12", NULL and "abc".
                        if (String.IsNullOrEmpty (val.Trim()) &&  listType[compteur] != DbType.String)
                        {
                            _cmd.Parameters[compteur].Value = DBNull.Value;
                        }
                        else
                        {
                            _cmd.Parameters[compteur].Value = val.Trim();
                        }
                        compteur++;
                    }
                    for (; compteur < listType.Count; compteur++)
                    {
                        // For example, types Int32, String, Int32 and the line "5" give "5", then
                        // an empty string, then NULL.
                        _cmd.Parameters[compteur].Value = listType[compteur] != DbType.String ? (object)DBNull.Value : String.Empty;
                    }
                    // An insert reporting zero affected rows is treated as a failure and rolls
                    // back the whole import.
                    if (_cmd.ExecuteNonQuery() == 0)
                    {
                        throw new Exception(String.Format(MessageErreur.ERR_INSERTION_TABLE, _cmd.CommandText + _cmd.Parameters.ToString()));
                    }
                }
                transaction.Commit();
                res = true;
            }
            catch (Exception ex)
            {
                // Rollback runs before the exception is wrapped and rethrown; the finally block
                // then disposes the transaction and closes the connection.
                if (transaction != null)
                {
                    transaction.Rollback();
                }
                new LeddaException(ex.Message, ex, Requete);
                throw ex;
            }
            finally
            {
                if (_cmd != null)
                {
                    _cmd.Dispose();
                }
                if (transaction != null)
                {
                    transaction.Dispose();
                }
                if (_connexion != null)
                {
                    _connexion.Close();
                }
            }
            return res;
        }

        /// <summary>
        /// Insertion d'un fichier dans la base avec séparateur
        /// </summary>
        /// <param name="Requete"></param>
        /// <param name="reader"></param>
        /// <param name="listType"></param>
        /// <param name="delimiter"></param>
        /// <returns></returns>
        public bool InsertionParFichier(String Requete, StreamReader reader, List<DbType> listType, String delimiter)
        {
            SQLiteTransaction transaction = null;

            bool res = false;
            try
            {
                ConnectionBase();
                transaction = _connexion.BeginTransaction();

                _cmd = _connexion.CreateCommand();

                for (int i = 0; i < listType.Count; i++)
                {
                    SQLiteParameter param = new SQLiteParameter();
                    param.DbType = listType[i];
                    _cmd.Parameters.Add(param);
                }
                _cmd.CommandText = Requete;
                String ligne = "";

                while ((ligne = reader.ReadLine()) != null)
                {
                    // ToCharArray makes each character a separator on its own: ",;" splits on
                    // commas and on semicolons, not on the two-character sequence. An empty
                    // delimiter yields no separator, so Split falls back to splitting on white
                    // space.
                    String[] champs = ligne.Split(delimiter.ToCharArray());
                    int compteur = 0;
                    // The per-field rules are the same as in the semicolon overload, including the
                    // failure on lines that have more fields than listType.
                    foreach (String val in champs)
                    {
                        if (String.IsNullOrEmpty(val.Trim()) && listType[compteur] != DbType.String)
                        {
                            _cmd.Parameters[compteur].Value = DBNull.Value;
                        }
                        else
                        {
                            _cmd.Parameters[compteur].Value = val.Trim();
                        }
                        compteur++;
                    }
                    for (; compteur < listType.Count; compteur++)
                    {
                        _cmd.Parameters[compteur].Value = listType[compteur] != DbType.String ? (object)DBNull.Value : String.Empty;
                    }
                    if (_cmd.ExecuteNonQuery() == 0)
                    {
                        throw new Exception(String.Format(MessageErreur.ERR_INSERTION_TABLE, _cmd.CommandText + _cmd.Parameters.ToString()));
                    }
                }
                transaction.Commit();
                res = true;
            }
            catch (Exception ex)
            {
                if (transaction != null)
                {
                    transaction.Rollback();
                }
                new LeddaException(ex.Message, ex, Requete);
                throw ex;
            }
            finally
            {
                if (_cmd != null)
                {
                    _cmd.Dispose();
                }
                if (transaction != null)
                {
                    transaction.Dispose();
                }
                if (_connexion != null)
                {
                    _connexion.Close();
                }
            }
            return res;
        }

        /// <summary>
        /// Insertion d'un fichier dans la base par des choix de découpe
        /// </summary>
        /// <param name="Requete"></param>
        /// <param name="reader"></param>
        /// <param name="debutdecoup"></param>
        /// <param name="longueurdecoup"></param>
        /// <returns></returns>
        public bool InsertionParFichier(string Requete, StreamReader reader, int[] debutdecoup, int[] longueurdecoup)
        {
            SQLiteTransaction transaction = null;

            bool res = false;
            try
            {
                ConnectionBase();
                transaction = _connexion.BeginTransaction();

                _cmd = _connexion.CreateCommand();

                // These parameters carry no DbType, so every slice is sent as trimmed text.
                for (int i = 0; i < debutdecoup.Length; i++)
                {
                    SQLiteParameter param = new SQLiteParameter();
                    _cmd.Parameters.Add(param);
                }
                _cmd.CommandText = Requete;
                String ligne = "";

                while ((ligne = reader.ReadLine()) != null)
                {
                    for (int i = 0; i < debutdecoup.Length; i++)
                    {
                        // debutdecoup holds 1-based start positions, hence the -1. For example,
                        // starts {1, 4} and lengths {3, 5} on "ABC12345" give "ABC" and "12345". A
                        // line too short for any start plus length throws
                        // ArgumentOutOfRangeException and rolls back the file; longueurdecoup
                        // needs at least as many entries as debutdecoup.
                        _cmd.Parameters[i].Value = ligne.Substring(debutdecoup[i] - 1, longueurdecoup[i]).Trim();
                    }
                    if (_cmd.ExecuteNonQuery() == 0)
                    {
                        throw new Exception(String.Format(MessageErreur.ERR_INSERTION_TABLE, _cmd.CommandText + _cmd.Parameters.ToString()));
                    }
                }
                transaction.Commit();
                res = true;
            }
            catch (Exception ex)
            {
                if (transaction != null)
                {
                    transaction.Rollback();
                }
                new LeddaException(ex.Message, ex, Requete);
                throw ex;
            }
            finally
            {
                if (_cmd != null)
                {
                    _cmd.Dispose();
                }
                if (transaction != null)
                {
                    transaction.Dispose();
                }
                if (_connexion != null)
                {
                    _connexion.Close();
                }
            }
            return res;
        }
        /// <summary>
        /// Insertion d'un fichier dans la base en fonction d'un format de fichier
        /// </summary>
        /// <param name="Requete"></param>
        /// <param name="reader"></param>
        /// <param name="listFormat"></param>
        /// <returns></returns>
        public bool InsertionParFichierParFormat(String Requete, StreamReader reader, List<Format> listFormat)
        {
            SQLiteTransaction transaction = null;

            bool res = false;
            try
            {
                ConnectionBase();
                transaction = _connexion.BeginTransaction();

                _cmd = _connexion.CreateCommand();

                // Each Format's DbType types its positional parameter, in list order, matching the
                // placeholders in Requete.
                for (int i = 0; i < listFormat.Count; i++)
                {
                    SQLiteParameter param = new SQLiteParameter();
                    param.DbType = listFormat[i].Type;
                    _cmd.Parameters.Add(param);
                }
                _cmd.CommandText = Requete;
                String ligne = "";

                // Fields are consecutive: each one starts at the 0-based offset where the previous
                // one ended.
                int DebutCoupe = 0;
                while ((ligne = reader.ReadLine()) != null)
                {
                    for (int i = 0; i < listFormat.Count; i++)
                    {
                        if (listFormat[i].Type == DbType.DateTime)
                        {
                            // The first eight characters are read as two, two and four digits and
                            // joined with slashes, so "25122020" becomes "25/12/2020".
                            // DateTime.Parse then reads it with the current culture, which decides
                            // the order of day and month. A non-blank field with Longueur under 8
                            // makes Substring throw outside the FormatException handler, which
                            // rolls back the import.
                            string date = ligne.Substring(DebutCoupe, listFormat[i].Longueur);
                            if (date.Trim() == String.Empty)
                            {
                                _cmd.Parameters[i].Value = DBNull.Value;
                            }
                            else
                            {
                                try
                                {
                                    // Text that the current culture cannot parse throws
                                    // FormatException and is stored as NULL.
                                    _cmd.Parameters[i].Value = DateTime.Parse(date.Substring(0, 2) + "/" + date.Substring(2, 2) + "/" + date.Substring(4, 4));
                                }
                                catch (FormatException)
                                {
                                    _cmd.Parameters[i].Value = DBNull.Value;
                                }
                            }

                        }
                        else if (listFormat[i].Type == DbType.Int32)
                        {
                            try
                            {
                                // Blank or non-numeric text throws FormatException and becomes
                                // NULL. A value outside the Int32 range throws OverflowException
                                // instead, which is not caught here and aborts the whole import.
                                _cmd.Parameters[i].Value = int.Parse  (ligne.Substring(DebutCoupe, listFormat[i].Longueur).Trim());
                            }
                            catch (FormatException)
                            {
                                _cmd.Parameters[i].Value = DBNull.Value;
                            }
                        }
                      
                        else
                        {
                            // Any other type is sent as trimmed text under its declared DbType.
                            _cmd.Parameters[i].Value = ligne.Substring(DebutCoupe, listFormat[i].Longueur).Trim();
                        }

                        // For example, widths 3 (String), 8 (DateTime) and 4 (Int32) read at
                        // offsets 0, 3 and 11. Each line then needs at least 15 characters, or
                        // Substring throws and the import rolls back.
                        DebutCoupe += listFormat[i].Longueur;
                            

                    }
                    // Reset so that the next line is read from offset 0 again.
                    DebutCoupe = 0;
                    if (_cmd.ExecuteNonQuery() == 0)
                    {
                        throw new Exception(String.Format(MessageErreur.ERR_INSERTION_TABLE, _cmd.CommandText + _cmd.Parameters.ToString()));
                    }
                }
                transaction.Commit();
                res = true;
            }
            catch (Exception ex)
            {
                if (transaction != null)
                {
                    transaction.Rollback();
                }
                new LeddaException(ex.Message, ex, Requete);
                throw ex;
            }
            finally
            {
                if (_cmd != null)
                {
                    _cmd.Dispose();
                }
                if (transaction != null)
                {
                    transaction.Dispose();
                }
                if (_connexion != null)
                {
                    _connexion.Close();
                }
            }

            return res;
        }


        /// <summary>
        /// Mise a jour d'une table
        /// </summary>
        /// <param name="Requete"></param>
        /// <returns></returns> 
        public bool Update(string Requete)
        {
            SQLiteTransaction transaction = null;

            bool res = false;
            try
            {
                ConnectionBase();
                transaction = _connexion.BeginTransaction();

                _cmd = _connexion.CreateCommand();
                _cmd.CommandText = Requete;
                // The count of affected rows is not checked, so a statement that matches no row
                // still commits and returns true.
                _cmd.ExecuteNonQuery();
                transaction.Commit();
                res = true;
            }
            catch (Exception ex)
            {
                if (transaction != null)
                {
                    transaction.Rollback();
                }
                new LeddaException(ex.Message, ex, Requete);
                throw ex;
            }
            finally
            {
                if (_cmd != null)
                {
                    _cmd.Dispose();
                }
                if (transaction != null)
                {
                    transaction.Dispose();
                }
                if (_connexion != null)
                {
                    _connexion.Close();
                }
            }
            return res;
        }

        /// <summary>
        /// Suppression d'enregistrements
        /// </summary>
        /// <param name="Requete"></param>
        /// <returns></returns>
        public bool Delete(string Requete)
        {
            SQLiteTransaction transaction = null;

            bool res = false;
            try
            {
                ConnectionBase();
                transaction = _connexion.BeginTransaction();

                _cmd = _connexion.CreateCommand();
                _cmd.CommandText = Requete;
                // As in Update, a statement that deletes no row still commits and returns true.
                _cmd.ExecuteNonQuery();
                transaction.Commit();
                res = true;
            }
            catch (Exception ex)
            {
                if (transaction != null)
                {
                    transaction.Rollback();
                }
                new LeddaException(ex.Message, ex, Requete);
                throw ex;
            }
            finally
            {
                if (_cmd != null)
                {
                    _cmd.Dispose();
                }
                if (transaction != null)
                {
                    transaction.Dispose();
                }
                if (_connexion != null)
                {
                    _connexion.Close();
                }
            }
            return res;
        }

        /// <summary>
        /// Insertion dans une table
        /// </summary>
        /// <param name="Requete"></param>
        /// <returns></returns>
        public bool Insertion(String Requete)
        {
            SQLiteTransaction transaction = null;

            bool res = false;
            try
            {
                ConnectionBase();
                transaction = _connexion.BeginTransaction();

                _cmd = _connexion.CreateCommand();
                _cmd.CommandText = Requete;
                // Only -1 counts as a failure here, unlike the file imports, which reject 0; an
                // insert that changes no row still returns true.
                if (_cmd.ExecuteNonQuery() == -1)
                {
                    throw new Exception(String.Format(MessageErreur.ERR_INSERTION_TABLE, _cmd.CommandText + _cmd.Parameters.ToString()));
                }
                transaction.Commit();
                res = true;
            }
            catch (Exception ex)
            {
                if (transaction != null)
                {
                    transaction.Rollback();
                }
                new LeddaException(ex.Message, ex, Requete);
                throw ex;
            }
            finally
            {
                if (_cmd != null)
                {
                    _cmd.Dispose();
                }
                if (transaction != null)
                {
                    transaction.Dispose();
                }
                if (_connexion != null)
                {
                    _connexion.Close();
                }
            }
            return res;
        }

        /// <summary>
        /// Insertion dans la table NumLigneSej
        /// </summary>
        /// <param name="lstNumLigneSej"></param>
        /// <returns></returns>
        public bool InsertionLstNumLigneSej(List<String> lstNumLigneSej)
        {
            SQLiteTransaction transaction = null;

            bool res = false;
            try
            {
                ConnectionBase();
                transaction = _connexion.BeginTransaction();

                // One unnamed parameter, bound to the single ? placeholder, is reused for every
                // value. The whole list goes in one transaction, and an empty list commits nothing
                // and returns true.
                SQLiteParameter param = new SQLiteParameter();
                _cmd = _connexion.CreateCommand();
                _cmd.CommandText = "INSERT INTO NUMLIGNECAND (NOLIGNE) VALUES(?)";
                _cmd.Parameters.Add(param);
               
                foreach(String numLigne in lstNumLigneSej)
                {
                    param.Value = numLigne;
                   
                    
                    if (_cmd.ExecuteNonQuery() == -1)
                    {
                        throw new Exception(String.Format(MessageErreur.ERR_INSERTION_TABLE, _cmd.CommandText + _cmd.Parameters.ToString()));
                    }
                }
                transaction.Commit();
                res = true;
            }
            catch (Exception ex)
            {
                if (transaction != null)
                {
                    transaction.Rollback();
                }
                new LeddaException(ex.Message, ex, "InsertionLstNumLigneSej()");
                throw ex;
            }
            finally
            {
                if (_cmd != null)
                {
                    _cmd.Dispose();
                }
                if (transaction != null)
                {
                    transaction.Dispose();
                }
                if (_connexion != null)
                {
                    _connexion.Close();
                }
            }
            return res;
        }
        /// <summary>
        /// Insertion d'un enregistrement
        /// </summary>
        /// <param name="Requete"></param>
        /// <param name="lstparam"></param>
        /// <param name="lstFormat"></param>
        /// <returns></returns>
        public bool Insertion(String Requete, List<Object> lstparam, List<Format> lstFormat)
        {
            SQLiteTransaction transaction = null;
            bool res = false;
            try
            {
                ConnectionBase();
                transaction = _connexion.BeginTransaction();
                _cmd = _connexion.CreateCommand();
                for (int i = 0; i < lstFormat.Count; i++)
                {
                    SQLiteParameter param = new SQLiteParameter();
                    param.DbType = lstFormat[i].Type;
                    _cmd.Parameters.Add(param);
                }


                _cmd.CommandText = Requete;
                // foreach casts each lstparam element to Object[], so every element must be an
                // object array, or an InvalidCastException rolls back all rows.
                foreach (Object[] v in lstparam)
                {
                    for (int i = 0; i < lstFormat.Count; i++)
                    {
                        // Each value is sent as its ToString() text under the matching DbType. A
                        // null entry throws NullReferenceException, and each array needs at least
                        // lstFormat.Count items.
                        _cmd.Parameters[i].Value = v[i].ToString();
                    }
                    if (_cmd.ExecuteNonQuery() == -1)
                    {
                        throw new Exception(String.Format(MessageErreur.ERR_INSERTION_TABLE, _cmd.CommandText + _cmd.Parameters.ToString()));
                    }
                }
                transaction.Commit();
                res = true;
            }
            catch (Exception ex)
            {
                if (transaction != null)
                {
                    transaction.Rollback();
                }
                new LeddaException(ex.Message, ex, Requete);
                throw ex;
            }
            finally
            {
                if (_cmd != null)
                {
                    _cmd.Dispose();
                }
                if (transaction != null)
                {
                    transaction.Dispose();
                }
                if (_connexion != null)
                {
                    _connexion.Close();
                }
            }
            return res;
        }
        /// <summary>
        /// Sélection d'un unique élément
        /// </summary>
        /// <param name="Requete"></param>
        /// <returns></returns>
        public Object SelectionScalar(String Requete)
        {
            Object res = null;

            try
            {
                ConnectionBase();

                _cmd = _connexion.CreateCommand();
                _cmd.CommandText = Requete;
                res = _cmd.ExecuteScalar();
                // ExecuteScalar gives null when the query returns no row, and that case is raised
                // as an error; a row whose first column is NULL returns DBNull.Value to the caller
                // instead.
                if (res == null)
                {
                    throw new Exception(String.Format(MessageErreur.ERR_SELECTION_TABLE, Requete));
                }
            }
            catch (Exception ex)
            {
                new LeddaException(ex.Message, ex, Requete);
                throw ex;
            }
            finally
            {
                // Closes the reader still referenced by _datareader from an earlier Selection
                // call, if there is one.
                if (_datareader != null)
                {
                    _datareader.Close();
                }
                if (_cmd != null)
                {
                    _cmd.Dispose();
                }
                if (_connexion != null)
                {
                    _connexion.Close();
                }
            }
            return res;
        }


        /// <summary>
        /// Sélection d'un enregistrement
        /// </summary>
        /// <param name="Requete"></param>
        /// <returns></returns>
        public List<List<Object>> Selection(String Requete)
        {
            // Each row becomes a list of its column values in column order; NULL columns arrive as
            // DBNull.Value, and a query with no rows returns an empty list.
            List<List<Object>> res = new List<List<object>>();
            try
            {
                ConnectionBase();

                _cmd = _connexion.CreateCommand();
                _cmd.CommandText = Requete;
                // The reader stays referenced by the public _datareader field after this call; the
                // finally block closes it.
                _datareader = _cmd.ExecuteReader();
                if (_datareader == null)
                {
                    throw new Exception(String.Format(MessageErreur.ERR_SELECTION_TABLE, Requete));
                }
                _cmd.Prepare();
                while (_datareader.Read())
                {
                    List<Object> ligne = new List<object>();

                    for (int i = 0; i < _datareader.FieldCount; i++)
                    {
                        ligne.Add(_datareader.GetValue(i));
                    }
                    res.Add(ligne);
                }

            }
            catch (Exception ex)
            {
                new LeddaException(ex.Message, ex, Requete);
                throw ex;
            }
            finally
            {
                if (_datareader != null)
                {
                    _datareader.Close();
                }
                if (_cmd != null)
                {
                    _cmd.Dispose();
                }
                if (_connexion != null)
                {
                    _connexion.Close();
                }
            }
            return res;
        }
        /// <summary>
        /// Sélection d'un compteur
        /// </summary>
        /// <param name="Requete"></param>
        /// <returns></returns>
        public int SelectionCount(String Requete)
        {
            int res = 0;
            try
            {
                ConnectionBase();

                _cmd = _connexion.CreateCommand();
                _cmd.CommandText = Requete;
                // Convert.ToInt32 turns a null result (no row) into 0. A DBNull result throws, and
                // so does an integer beyond the Int32 range; either exception is wrapped and
                // rethrown.
                res = Convert.ToInt32(_cmd.ExecuteScalar());

            }
            catch (Exception ex)
            {
                new LeddaException(ex.Message, ex, Requete);
                throw ex;
            }
            finally
            {
                if (_cmd != null)
                {
                    _cmd.Dispose();
                }
                if (_connexion != null)
                {
                    _connexion.Close();
                }
            }
            return res;
        }




    }
}

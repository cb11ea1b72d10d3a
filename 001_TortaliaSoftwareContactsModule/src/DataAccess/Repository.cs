using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.IO;
using TortaliaSoftware.ContactsModule.Models;
using TortaliaSoftware.NetDataAccessLayer;

namespace TortaliaSoftware.ContactsModule.DataAccess {
	/// <summary>
	///   Handles interaction with the data access layer to save and load from the SQLite database
	/// </summary>
	public class Repository : IRepository {
		/// <summary>
		/// One session for the repository's lifetime; the module registers the repository as a
		/// singleton.
		/// </summary>
		private readonly IDataHelper _db;

		/// <summary>
		///   Get the path where the SQLite database resides (based on the current Windows user)
		/// </summary>
		private string DatabasePath { get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "DalDemoDatabase.db"); } }

		/// <summary>
		///   Builds the SQLite connection string
		/// </summary>
		/// <returns> </returns>
		public string BuildConnectionString() {
      // Only the data source is set; the file sits in the per-user application data folder.
      DbConnectionStringBuilder builder = new SQLiteConnectionStringBuilder
          {
              DataSource = DatabasePath, 
          };

      return builder.ConnectionString;
		}

		/// <summary>
		///   Construct a repository
		/// </summary>
		public Repository() {
			// The connection string is built and assigned before setup runs, since setup needs to
			// reach the database.
			_db = DataHelper.SessionFactory();
			_db.ConnectionString = BuildConnectionString();
      CreateDatabaseIfItDoesntExist();
      }

    /// <summary>
    ///   Make sure that the database exists and that all of the tables are already created
    /// </summary>
    public void CreateDatabaseIfItDoesntExist()
    {
      // Called from the constructor, so every new Repository checks the schema before any load or
      // save.
      _db.Setup("TortaliaSoftware.ContactsModule.Models");
    }


		/// <summary>
		///   Delete a history item from storage
		/// </summary>
		/// <param name="history"> </param>
		public void DeleteHistory(ContactHistory history) { _db.Delete(history); }

		/// <summary>
		///   Delete a contact by primary key
		/// </summary>
		/// <param name="primaryKey"> </param>
		public void DeleteContact(long primaryKey) { _db.DeleteWithChildren<Contact>(primaryKey); }

		/// <summary>
		///   Save the contact and the associated history items
		/// </summary>
		/// <param name="contact"> </param>
		public void SaveContact(Contact contact) { _db.SaveWithChildren(contact); }

		/// <summary>
		///   Load an entire contact and the child collection by primary key
		/// </summary>
		/// <param name="primaryKey"> </param>
		/// <returns> </returns>
		public Contact LoadContact(long primaryKey) { return _db.LoadWithChildren<Contact>(primaryKey); }

		/// <summary>
		///   Load the names in a light weight class for easier performance
		/// </summary>
		/// <returns> </returns>
		public List<ContactName> LoadContactNames() { return _db.Load<ContactName>("SELECT ContactId, Name FROM Contacts ORDER BY Name"); }
	}
}

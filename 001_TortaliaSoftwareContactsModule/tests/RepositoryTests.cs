/*
 * Checks that Repository keeps contacts and their history in SQLite across save, name listing,
 * reload, edit and delete, and that MockRepository starts with seeded contacts and hands out the
 * next ids. The SQLite test points XDG_CONFIG_HOME at a fresh temp folder, so its
 * DalDemoDatabase.db starts empty. It then reloads through a second Repository, so the data must
 * come from the file.
 */
using System;
using System.IO;
using System.Linq;
using TortaliaSoftware.ContactsModule.DataAccess;
using TortaliaSoftware.ContactsModule.Models;
using Xunit;

namespace TortaliaSoftware.ContactsModule.Tests
{
	public class RepositoryTests
	{
		[Fact]
		public void StoresContactsAndTheirHistoryInSqlite()
		{
			// The per-user application data folder, where Repository keeps its file, is a new one
			string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
			Directory.CreateDirectory(folder);
			// On Linux and macOS, .NET takes the per-user application data folder from
			// XDG_CONFIG_HOME.
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", folder);

			var repository = new Repository();
			var john = new Contact { Name = "John Smith", Email = "john@mail.example" };
			john.History.Add(new ContactHistory(john) { Note = "Called" });
			john.History.Add(new ContactHistory(john) { ContactType = "Phone", Note = "Called back" });
			repository.SaveContact(john);
			repository.SaveContact(new Contact { Name = "Adam Jones" });
			Assert.True(File.Exists(Path.Combine(folder, "DalDemoDatabase.db")));
			// Saving the contact also inserts its history and writes the new keys back into the
			// objects.
			Assert.NotEqual(0, john.History[1].ContactHistoryId);
			// Names come back sorted, Adam before John, even though John was saved first.
			Assert.Equal(new[] { "Adam Jones", "John Smith" }, repository.LoadContactNames().Select(x => x.Name));

			var loaded = new Repository().LoadContact(john.ContactId);
			Assert.Equal("john@mail.example", loaded.Email);
			Assert.Equal(new[] { "Called", "Called back" }, loaded.History.Select(x => x.Note));
			Assert.Equal(new[] { "Email", "Phone" }, loaded.History.Select(x => x.ContactType));
			Assert.Same(loaded, loaded.History[0].Contact);
			Assert.Equal(john.History[0].UpdateDate, loaded.History[0].UpdateDate);

			loaded.Name = "John Smith Jr";
			loaded.History[0].Note = "Emailed";
			repository.SaveContact(loaded);
			repository.DeleteHistory(loaded.History[1]);
			var edited = repository.LoadContact(john.ContactId);
			Assert.Equal("John Smith Jr", edited.Name);
			Assert.Equal(new[] { "Emailed" }, edited.History.Select(x => x.Note));

			repository.DeleteContact(john.ContactId);
			Assert.Null(repository.LoadContact(john.ContactId));
			Assert.Equal(new[] { "Adam Jones" }, repository.LoadContactNames().Select(x => x.Name));
		}

		[Fact]
		public void MockRepositoryKeepsSeededContactsAndGivesNewIds()
		{
			var repository = new MockRepository();
			Assert.Equal(new[] { "John Smith", "Jane Doe" }, repository.LoadContactNames().Select(x => x.Name));
			Assert.Equal("Called John at home", repository.LoadContact(1).History.Single().Note);

			var mary = new Contact { Name = "Mary Major" };
			mary.History.Add(new ContactHistory(mary) { Note = "Met" });
			// MockRepository seeds contacts 1 and 2 and history entry 1, so Mary gets 3 and her
			// entry gets 2.
			repository.SaveContact(mary);
			Assert.Equal(3, mary.ContactId);
			Assert.Equal(2, mary.History[0].ContactHistoryId);

			// A bare entry carrying only id 1 is enough to remove John's seeded note.
			repository.DeleteHistory(new ContactHistory { ContactHistoryId = 1 });
			Assert.Empty(repository.LoadContact(1).History);
			repository.DeleteContact(2);
			Assert.Equal(new[] { "John Smith", "Mary Major" }, repository.LoadContactNames().Select(x => x.Name));
		}
	}
}

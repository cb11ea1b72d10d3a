// Stand-in for the maker's data access layer, which is not to be had: each class of a namespace
// is kept in a SQLite table of its own, through System.Data.SQLite.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using System.Reflection;
using TortaliaSoftware.NetDataAccessLayer.Attributes;

namespace TortaliaSoftware.NetDataAccessLayer
{
    public interface IDataHelper
    {
        string ConnectionString { get; set; }
        void Setup(string nameSpace);
        void SaveWithChildren(object obj);
        T LoadWithChildren<T>(long primaryKey) where T : class;
        List<T> Load<T>(string sql);
        void Delete(object obj);
        void DeleteWithChildren<T>(long primaryKey);
    }

    /// <summary>
    /// The table of a class is its name made plural, keyed by the class name + "Id"
    /// </summary>
    public class DataHelper : IDataHelper
    {
        public static IDataHelper SessionFactory() { return new DataHelper(); }

        public string ConnectionString { get; set; }

        /// <summary>
        /// Create, where missing, a table for each class of the namespace that has no IgnoreClass
        /// </summary>
        public void Setup(string nameSpace)
        {
            var types = AppDomain.CurrentDomain.GetAssemblies().SelectMany(LoadableTypes)
                .Where(t => t.IsClass && !t.IsNested && t.Namespace == nameSpace && !t.IsDefined(typeof(IgnoreClassAttribute), false))
                .ToList();
            using (var connection = Open())
                foreach (var type in types)
                {
                    var columns = new[] { Key(type).Name + " INTEGER PRIMARY KEY AUTOINCREMENT" }
                        .Concat(Columns(type).Select(p => p.Name + " " + SqlType(p.PropertyType)))
                        .Concat(types.SelectMany(Children).Where(c => ElementType(c) == type).Select(c => ForeignKey(c) + " INTEGER"));
                    Execute(connection, string.Format("CREATE TABLE IF NOT EXISTS {0} ({1})", Table(type), string.Join(", ", columns)),
                        new Dictionary<string, object>());
                }
        }

        /// <summary>
        /// Insert the object when its key is 0, writing the new key back, else update it; then its children
        /// </summary>
        public void SaveWithChildren(object obj)
        {
            using (var connection = Open()) Save(connection, obj, null, 0);
        }

        public T LoadWithChildren<T>(long primaryKey) where T : class
        {
            using (var connection = Open())
                return (T)LoadWithChildren(connection, typeof(T), Key(typeof(T)).Name, primaryKey).FirstOrDefault();
        }

        /// <summary>
        /// Run the SQL and fill a T from each row, by column name
        /// </summary>
        public List<T> Load<T>(string sql)
        {
            using (var connection = Open())
                return Query(connection, typeof(T), sql, new Dictionary<string, object>()).Cast<T>().ToList();
        }

        public void Delete(object obj)
        {
            using (var connection = Open()) DeleteWhere(connection, obj.GetType(), Key(obj.GetType()).Name, KeyValue(obj));
        }

        public void DeleteWithChildren<T>(long primaryKey)
        {
            using (var connection = Open())
            {
                foreach (var child in Children(typeof(T))) DeleteWhere(connection, ElementType(child), ForeignKey(child), primaryKey);
                DeleteWhere(connection, typeof(T), Key(typeof(T)).Name, primaryKey);
            }
        }

        private SQLiteConnection Open()
        {
            var connection = new SQLiteConnection(ConnectionString);
            connection.Open();
            return connection;
        }

        private static SQLiteCommand Command(SQLiteConnection connection, string sql, Dictionary<string, object> values)
        {
            var command = new SQLiteCommand(sql, connection);
            foreach (var value in values) command.Parameters.AddWithValue("@" + value.Key, value.Value ?? DBNull.Value);
            return command;
        }

        private static void Execute(SQLiteConnection connection, string sql, Dictionary<string, object> values)
        {
            using (var command = Command(connection, sql, values)) command.ExecuteNonQuery();
        }

        private static List<object> Query(SQLiteConnection connection, Type type, string sql, Dictionary<string, object> values)
        {
            var result = new List<object>();
            using (var command = Command(connection, sql, values))
            using (var reader = command.ExecuteReader())
                while (reader.Read())
                {
                    var obj = Activator.CreateInstance(type);
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        var property = type.GetProperty(reader.GetName(i));
                        if (property != null && property.CanWrite && !reader.IsDBNull(i))
                            property.SetValue(obj, Convert.ChangeType(reader.GetValue(i), property.PropertyType), null);
                    }
                    result.Add(obj);
                }
            return result;
        }

        private static void Save(SQLiteConnection connection, object obj, string foreignKey, long parentKey)
        {
            var type = obj.GetType();
            var key = Key(type);
            var values = Columns(type).ToDictionary(p => p.Name, p => p.GetValue(obj, null));
            if (foreignKey != null) values[foreignKey] = parentKey;
            long id = KeyValue(obj);
            if (id == 0)
            {
                Execute(connection, string.Format("INSERT INTO {0} ({1}) VALUES ({2})", Table(type),
                    string.Join(", ", values.Keys), string.Join(", ", values.Keys.Select(k => "@" + k))), values);
                id = connection.LastInsertRowId;
                key.SetValue(obj, Convert.ChangeType(id, key.PropertyType), null);
            }
            else
            {
                string assignments = string.Join(", ", values.Keys.Select(k => k + " = @" + k));
                values[key.Name] = id;
                Execute(connection, string.Format("UPDATE {0} SET {1} WHERE {2} = @{2}", Table(type), assignments, key.Name), values);
            }
            foreach (var child in Children(type))
                foreach (var item in (IEnumerable)child.GetValue(obj, null)) Save(connection, item, ForeignKey(child), id);
        }

        private static List<object> LoadWithChildren(SQLiteConnection connection, Type type, string column, long value)
        {
            var rows = Query(connection, type, string.Format("SELECT * FROM {0} WHERE {1} = @{1} ORDER BY {2}", Table(type), column, Key(type).Name),
                new Dictionary<string, object> { { column, value } });
            foreach (var row in rows)
                foreach (var child in Children(type))
                {
                    var list = (IList)child.GetValue(row, null);
                    var parents = ElementType(child).GetProperties()
                        .Where(p => p.IsDefined(typeof(ParentObjectAttribute), false) && p.PropertyType.IsAssignableFrom(type)).ToList();
                    foreach (var item in LoadWithChildren(connection, ElementType(child), ForeignKey(child), KeyValue(row)))
                    {
                        foreach (var parent in parents) parent.SetValue(item, row, null);
                        list.Add(item);
                    }
                }
            return rows;
        }

        private static void DeleteWhere(SQLiteConnection connection, Type type, string column, long value)
        {
            Execute(connection, string.Format("DELETE FROM {0} WHERE {1} = @{1}", Table(type), column),
                new Dictionary<string, object> { { column, value } });
        }

        private static IEnumerable<Type> LoadableTypes(Assembly assembly)
        {
            // Types whose base classes are not to be had here (such as views) are left out
            try { return assembly.GetTypes(); }
            catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); }
        }

        private static string Table(Type type)
        {
            return type.Name.EndsWith("y") ? type.Name.Substring(0, type.Name.Length - 1) + "ies" : type.Name + "s";
        }

        private static PropertyInfo Key(Type type)
        {
            return type.GetProperty(type.Name + "Id");
        }

        private static long KeyValue(object obj)
        {
            return Convert.ToInt64(Key(obj.GetType()).GetValue(obj, null));
        }

        private static IEnumerable<PropertyInfo> Columns(Type type)
        {
            return type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead && p.CanWrite && p.Name != Key(type).Name
                            && !p.IsDefined(typeof(ChildObjectAttribute), false) && !p.IsDefined(typeof(ParentObjectAttribute), false));
        }

        private static IEnumerable<PropertyInfo> Children(Type type)
        {
            return type.GetProperties().Where(p => p.IsDefined(typeof(ChildObjectAttribute), false));
        }

        private static Type ElementType(PropertyInfo children)
        {
            return children.PropertyType.GetGenericArguments()[0];
        }

        private static string ForeignKey(PropertyInfo children)
        {
            return ((ChildObjectAttribute)children.GetCustomAttributes(typeof(ChildObjectAttribute), false)[0]).ForeignKey;
        }

        private static string SqlType(Type type)
        {
            return type == typeof(string) ? "TEXT" : type == typeof(DateTime) ? "DATETIME" : "INTEGER";
        }
    }
}

// Stand-in for the GeneXus .NET runtime (GxClasses), which no registry here serves: datastores and the data-layer types
// that generated data helpers name. SQLite stands in for SQL Server.
using System;
using System.Data.Common;
using System.IO;
using System.Text;
using GeneXus.Application;
using Microsoft.Data.Sqlite;

namespace GeneXus.Data
{
	public enum GXType { Int16, Int32, Decimal, NVarChar }

	public class GxConnection
	{
		SqliteConnection db;
		public string UserId { get; set; }
		public string UserPassword { get; set; }
		public string Data { get; set; }
		public int ShowPrompt { get; set; }

		// "Database=NAME;Server=...;" opens NAME.db in the current directory, which must exist; Server is not used.
		internal SqliteConnection Open()
		{
			if (db == null)
			{
				string name = (string)new DbConnectionStringBuilder { ConnectionString = Data }["Database"];
				SqliteConnection opened = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = Path.GetFullPath(name + ".db"), Mode = SqliteOpenMode.ReadWrite }.ToString());
				opened.Open();
				db = opened;
			}
			return db;
		}

		internal void Close()
		{
			db?.Dispose();
			db = null;
		}
	}

	public class GxDataStore
	{
		public string Id { get; set; }
		public GxConnection Connection { get; } = new GxConnection();
	}
}

namespace GeneXus.Data.NTier
{
	public static class DataStoreUtil
	{
		public static void LoadDataStores(IGxContext context) => context.DataStores.Add(new GxDataStore { Id = "DEFAULT" });
	}

	[Flags]
	public enum GxErrorMask { GX_NOMASK = 0, GX_MASKLOOPLOCK = 1 }

	public enum GxCacheFrequency { OFF }

	public class ParDef
	{
		public ParDef(string name, GXType type, int length, int decimals) => Name = name;

		public string Name { get; }
	}

	public class CursorDef
	{
		public CursorDef(string name, string stmt, bool hasNested, GxErrorMask errorMask, bool isForFirst, IDataStoreHelper parent,
			Object[] parameters, int blockSize, GxCacheFrequency cacheFrequency, bool hasBlob, bool isUpdate) => Parameters = parameters;

		public Object[] Parameters { get; }
	}

	public interface ICursor
	{
		CursorDef Def { get; }
	}

	public class Cursor : ICursor
	{
		public Cursor(CursorDef def) => Def = def;

		public CursorDef Def { get; }
	}

	public class ForEachCursor : Cursor
	{
		public ForEachCursor(CursorDef def) : base(def) { }
	}

	public interface IFieldGetter
	{
		string getString(int id, int size);
		short getShort(int id);
		int getInt(int id);
		long getLong(int id);
		decimal getDecimal(int id);
	}

	public interface IDataStoreHelper
	{
		ICursor[] getCursors();
		void getResults(int cursor, IFieldGetter rslt, Object[] buf);
		Object[] getDynamicStatement(int cursor, IGxContext context, Object[] dynConstraints);
	}

	public class DataStoreHelperBase
	{
		protected void AddWhere(StringBuilder where, string condition) => where.Append(where.Length == 0 ? " WHERE " : " and ").Append(condition);

		// A cursor with no dynamic statement has none to give.
		public virtual Object[] getDynamicStatement(int cursor, IGxContext context, Object[] dynConstraints) => null;
	}
}

// Namespaces that generated code imports and uses nothing of; a namespace reaches other assemblies only through a type.
namespace GeneXus.Data.ADO { class Namespace { } }
namespace GeneXus.Data.NTier.ADO { class Namespace { } }
namespace GeneXus.WebControls { class Namespace { } }
namespace GeneXus.Mail { class Namespace { } }
namespace GeneXus.Printer { class Namespace { } }

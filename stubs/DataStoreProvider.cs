// Stand-in for the GeneXus .NET runtime (GxClasses), which no registry here serves: runs a data helper's cursors on
// SQLite, which stands in for SQL Server, through the context's DEFAULT datastore.
using System;
using System.Text.RegularExpressions;
using GeneXus.Application;
using Microsoft.Data.Sqlite;

namespace GeneXus.Data.NTier
{
	public class DataStoreProvider
	{
		readonly IGxContext context;
		readonly IDataStoreHelper helper;
		readonly Object[][] buffers;
		readonly Object[][] statements;
		readonly SqliteDataReader[] readers;
		readonly short[] status;

		public DataStoreProvider(IGxContext context, IDataStoreHelper helper, Object[][] buffers)
		{
			this.context = context;
			this.helper = helper;
			this.buffers = buffers;
			statements = new Object[buffers.Length][];
			readers = new SqliteDataReader[buffers.Length];
			status = new short[buffers.Length];
		}

		public void dynParam(int cursor, Object[] dynConstraints) => statements[cursor] = helper.getDynamicStatement(cursor, context, dynConstraints);

		// Binds parms[i] under the name of ParDef i, but for the parameters that the statement left out (flag 1).
		public void execute(int cursor, Object[] parms)
		{
			close(cursor);
			SqliteCommand command = context.DataStores.Find(dataStore => dataStore.Id == "DEFAULT").Connection.Open().CreateCommand();
			command.CommandText = Regex.Replace((string)statements[cursor][0], @" WITH \(NOLOCK\)| OPTION \(FAST \d+\)", "");
			short[] leftOut = (short[])statements[cursor][1];
			Object[] parDefs = helper.getCursors()[cursor].Def.Parameters;
			for (int i = 0; i < parms.Length; i++)
			{
				string name = ((ParDef)parDefs[i]).Name;
				if (leftOut[i] != 1 && !command.Parameters.Contains(name))
					command.Parameters.AddWithValue(name, parms[i]);
			}
			readers[cursor] = command.ExecuteReader();
			readNext(cursor);
		}

		public void readNext(int cursor)
		{
			bool found = readers[cursor].Read();
			status[cursor] = (short)(found ? 0 : 101);
			if (found)
				helper.getResults(cursor, new FieldGetter(readers[cursor]), buffers[cursor]);
		}

		public short getStatus(int cursor) => status[cursor];

		public void close(int cursor)
		{
			readers[cursor]?.Dispose();
			readers[cursor] = null;
		}

		// Columns counted from 1.
		class FieldGetter : IFieldGetter
		{
			readonly SqliteDataReader reader;

			public FieldGetter(SqliteDataReader reader) => this.reader = reader;

			public string getString(int id, int size) => reader.GetString(id - 1);

			public short getShort(int id) => reader.GetInt16(id - 1);

			public int getInt(int id) => reader.GetInt32(id - 1);

			public long getLong(int id) => reader.GetInt64(id - 1);

			public decimal getDecimal(int id) => reader.GetDecimal(id - 1);
		}
	}
}

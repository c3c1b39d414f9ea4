// Stand-in for the GeneXus .NET runtime (GxClasses), which no registry here serves: the context and its session.
using System.Collections.Generic;
using GeneXus.Data;
using GeneXus.Http;
using GeneXus.Utils;

namespace GeneXus.Application
{
	public interface IGxContext
	{
		short Gx_err { get; set; }
		msglist GX_msglist { get; }
		List<GxDataStore> DataStores { get; }
		IGxSession GetSession();
		void SetSubmitInitialConfig(IGxContext caller);
		void SetDefaultTheme(string name);
		void CloseConnections();
	}

	public class GxContext : IGxContext
	{
		IGxSession session = new GxWebSession();
		public short Gx_err { get; set; }
		public msglist GX_msglist { get; } = new msglist();
		public List<GxDataStore> DataStores { get; } = new List<GxDataStore>();
		public string Theme { get; private set; }

		public IGxSession GetSession() => session;

		public void SetSubmitInitialConfig(IGxContext caller) => session = caller.GetSession();

		public void SetDefaultTheme(string name) => Theme = name;

		public void CloseConnections()
		{
			foreach (GxDataStore dataStore in DataStores)
				dataStore.Connection.Close();
		}
	}
}

namespace GeneXus.Http
{
	public interface IGxSession
	{
		string Get(string key);
		void Set(string key, string value);
	}

	public class GxWebSession : IGxSession
	{
		readonly Dictionary<string, string> values = new Dictionary<string, string>();

		public string Get(string key) => values.GetValueOrDefault(key, "");

		public void Set(string key, string value) => values[key] = value;
	}
}

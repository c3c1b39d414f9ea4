// Plays the host's part that the GeneXus runtime of the web application plays in production: it runs the procedures
// and the Gx0300 prompt's data helper from the command line.
using System;
using System.Globalization;
using GeneXus.Application;
using GeneXus.Data;
using GeneXus.Data.NTier;
using GeneXus.Programs;
using GeneXus.Utils;

static class Program
{
	static int Main(string[] args)
	{
		// Fewer than two arguments fall through to the usage line, as does any first argument
		// other than the four commands.
		switch (args.Length > 1 ? args[0] : "")
		{
			case "encrypt":
				Console.WriteLine(new pencryp64().executeUdp(args[1]));
				return 0;
			case "decrypt":
				Console.WriteLine(new pdecryp64().executeUdp(args[1]));
				return 0;
			case "connect":
			case "list":
				// As the application's login does, then as the runtime does before it connects each datastore.
				GxContext context = new GxContext();
				DataStoreUtil.LoadDataStores(context);
				// The base name goes into the session under "global" as the XML of an sdtGlobal,
				// before any datastore is set up.
				context.GetSession().Set("global", new SdtsdtGlobal(context) { gxTpr_Base = args[1] }.ToXml(false, true, "", ""));
				// list sets up only DEFAULT, the datastore List reads; connect sets up each id
				// given after the base.
				foreach (string id in args[0] == "list" ? new[] { "DEFAULT" } : args[2..])
				{
					// An id not loaded into the context gets a new datastore, which is not added
					// to context.DataStores.
					GxDataStore dataStore = context.DataStores.Find(loaded => loaded.Id == id) ?? new GxDataStore { Id = id };
					new beforeconnectnet(context).execute(ref dataStore);
					Console.WriteLine($"{dataStore.Id}: {dataStore.Connection.Data} UserId={dataStore.Connection.UserId} UserPassword={dataStore.Connection.UserPassword}");
				}
				foreach (string message in context.GX_msglist)
					Console.WriteLine(message);
				if (args[0] == "list")
					List(context, args[2..]);
				context.CloseConnections();
				return 0;
		}
		Console.Error.WriteLine("usage: encrypt TEXT | decrypt TEXT | connect BASE DATASTORE... | list BASE [CorLiq FunId HLIId Titulo Descripcion Importe CodLinea [Page]]");
		return 2;
	}

	// As the Gx0300 prompt loads a page of its grid, 10 rows a page.
	static void List(GxContext context, string[] filters)
	{
		// Filters are positional: missing ones stay null and count as 0 or an empty string, and
		// more than eight make CopyTo throw.
		string[] f = new string[8];
		filters.CopyTo(f, 0);
		int corLiq = (int)Number(f[0]), funId = (int)Number(f[1]), page = Math.Max(1, (int)Number(f[7]));
		short hliId = (short)Number(f[2]), codLinea = (short)Number(f[6]);
		string titulo = f[3] ?? "", descripcion = f[4] ?? "";
		decimal importe = Number(f[5]);
		string[] descrip = { "" }, tit = { "" };
		short[] codLine = { 0 }, id = { 0 };
		decimal[] imp = { 0 };
		int[] fun = { 0 }, cor = { 0 };
		long[] count = { 0 };
		// Each one-element array is a buffer that readNext has the helper fill with the current
		// row; the first set serves cursor 0, the page, and the second serves cursor 1, the count.
		DataStoreProvider provider = new DataStoreProvider(context, new gx0300__default(), new Object[][] {
			new Object[] { descrip, tit, codLine, imp, id, fun, cor }, new Object[] { count } });
		Object[] constraints = { titulo, descripcion, importe, codLinea, "", "", 0m, (short)0, corLiq, funId, hliId };
		// Page 3 gives from 21 and to 30; because page is at least 1, from is never below 1.
		int from = (page - 1) * 10 + 1, to = page * 10;
		// Text filters become prefix patterns, so "irpf " gives "irpf%"; the count cursor takes
		// only the first seven values.
		Object[] parms = { corLiq, funId, hliId, StringUtil.RTrim(titulo) + "%", StringUtil.RTrim(descripcion) + "%", importe, codLinea, from, to, from, to };
		provider.dynParam(0, constraints);
		provider.execute(0, parms);
		// Status 101 means there are no more rows; execute has already read the first one.
		for (; provider.getStatus(0) != 101; provider.readNext(0))
			Console.WriteLine(FormattableString.Invariant($"{cor[0]} {fun[0]} {id[0]} | {tit[0]} | {descrip[0]} | {imp[0]} | {codLine[0]}"));
		provider.close(0);
		provider.dynParam(1, constraints);
		provider.execute(1, parms[..7]);
		provider.close(1);
		Console.WriteLine($"Matching rows: {count[0]}");
	}

	/// <summary>
	/// Parsed in the invariant culture, so "250.25" reads the same on any machine; text that is not
	/// a number throws FormatException.
	/// </summary>
	static decimal Number(string text) => string.IsNullOrEmpty(text) ? 0 : decimal.Parse(text, CultureInfo.InvariantCulture);
}

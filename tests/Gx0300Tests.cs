/*
 * Builds TEST.db in a temporary directory from HisLiqIR.sql, copied beside the test assembly, plus
 * the six rows of All, then points DEFAULT at it. Prompt runs gx0300__default's page and count
 * cursors as Program.List does and returns the rows in All's format followed by the count. Dispose
 * closes the connection before deleting the folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using GeneXus.Application;
using GeneXus.Data.NTier;
using GeneXus.Programs;
using GeneXus.Utils;
using Microsoft.Data.Sqlite;
using Xunit;

namespace PlanCapacitacion.Tests
{
	// The Gx0300 prompt's two cursors, run as the prompt runs them, on a TEST.db of the rows below: the page, then the count.
	public class Gx0300Tests : IDisposable
	{
		// HLFCorLiq|FunId|HLIId|HLITitulo|HLIDescrip|HLIImporte|HLICodLine, in key order
		static readonly string[] All = {
			"1|10|1|IRPF Categoria I|Retencion mensual|1500.5|1",
			"1|10|2|Aguinaldo|Aguinaldo medio|800|2",
			"1|20|1|irpf anticipo|Anticipo|250.25|3",
			"2|10|1|IRPF ajuste|Ajuste anual|90|4",
			"2|20|3|Salario|Sueldo base|3000|5",
			"3|30|1|IRPF Categoria II|Pasividades|600|6",
		};
		readonly string previous = Directory.GetCurrentDirectory();
		readonly GxContext context = new GxContext();

		public Gx0300Tests()
		{
			string schema = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "HisLiqIR.sql"));
			Directory.SetCurrentDirectory(Directory.CreateTempSubdirectory().FullName);
			// Pooling is off so that disposing the connection releases TEST.db.
			using (SqliteConnection db = new SqliteConnection("Data Source=TEST.db;Pooling=False"))
			{
				db.Open();
				SqliteCommand command = db.CreateCommand();
				command.CommandText = schema;
				foreach (string row in All)
				{
					string[] f = row.Split('|');
					// All the inserts run as one batch after the schema; text fields are quoted,
					// and no value in All contains a quote.
					command.CommandText += $"INSERT INTO [HisLiqIR] VALUES ({f[0]}, {f[1]}, {f[2]}, '{f[3]}', '{f[4]}', {f[5]}, {f[6]});";
				}
				command.ExecuteNonQuery();
			}
			DataStoreUtil.LoadDataStores(context);
			context.DataStores[0].Connection.Data = "Database=TEST;Server=srv,1433;";
		}

		public void Dispose()
		{
			context.CloseConnections();
			string folder = Directory.GetCurrentDirectory();
			Directory.SetCurrentDirectory(previous);
			Directory.Delete(folder, true);
		}

		/// <summary>
		/// to defaults to 0, which the filter tests pass, and with it they expect every matching
		/// row.
		/// </summary>
		List<string> Prompt(int corLiq, int funId, short hliId, string titulo, string descripcion, decimal importe, short codLinea, int from = 1, int to = 0)
		{
			string[] descrip = { "" }, tit = { "" };
			short[] codLine = { 0 }, id = { 0 };
			decimal[] imp = { 0 };
			int[] fun = { 0 }, cor = { 0 };
			long[] count = { 0 };
			DataStoreProvider provider = new DataStoreProvider(context, new gx0300__default(), new Object[][] {
				new Object[] { descrip, tit, codLine, imp, id, fun, cor }, new Object[] { count } });
			Object[] constraints = { titulo, descripcion, importe, codLinea, "", "", 0m, (short)0, corLiq, funId, hliId };
			Object[] parms = { corLiq, funId, hliId, StringUtil.RTrim(titulo) + "%", StringUtil.RTrim(descripcion) + "%", importe, codLinea, from, to, from, to };
			provider.dynParam(0, constraints);
			provider.execute(0, parms);
			List<string> rows = new List<string>();
			for (; provider.getStatus(0) != 101; provider.readNext(0))
				rows.Add(FormattableString.Invariant($"{cor[0]}|{fun[0]}|{id[0]}|{tit[0]}|{descrip[0]}|{imp[0]}|{codLine[0]}"));
			provider.close(0);
			provider.dynParam(1, constraints);
			provider.execute(1, parms[..7]);
			provider.close(1);
			rows.Add("count " + count[0]);
			return rows;
		}

		[Fact]
		public void TituloLikeAndImporteFloor()
		{
			// "irpf" matches case-insensitively; All[3] starts with IRPF but its 90 is under
			// 250.25, and All[2]'s 250.25 shows that the floor is inclusive.
			Assert.Equal(new[] { All[0], All[2], All[5], "count 3" }, Prompt(0, 0, 0, "irpf", "", 250.25m, 0));
		}

		[Fact]
		public void DescripcionLikeAndCodLineaFloor()
		{
			// These are the descriptions starting with a; All[1] is left out by its CodLinea of 2,
			// which is under 3.
			Assert.Equal(new[] { All[2], All[3], "count 2" }, Prompt(0, 0, 0, "", "a", 0, 3));
		}

		[Fact]
		public void EachKeyFromItsValueUpward()
		{
			// All[2] falls below CorLiq 2 and All[3] below FunId 20, while All[5] passes with a
			// higher CorLiq and FunId.
			Assert.Equal(new[] { All[4], All[5], "count 2" }, Prompt(2, 20, 1, "", "", 0, 0));
		}

		[Fact]
		public void PageOfTheUnfilteredRowsAndCountOfAll()
		{
			// These are rows 3 and 4 in key order; the count ignores the page.
			Assert.Equal(new[] { All[2], All[3], "count 6" }, Prompt(0, 0, 0, "", "", 0, 0, 3, 4));
		}
	}
}

/*
 * Runs beforeconnectnet on datastores against a gente.ini that each test writes, inside a
 * temporary directory that the constructor makes current and Dispose restores and deletes. The
 * session holds base GENTE, set the way Program's commands set it. Because the current directory
 * is shared by the whole process, test parallelization is turned off.
 */
using System;
using System.IO;
using GeneXus.Application;
using GeneXus.Data;
using GeneXus.Data.NTier;
using GeneXus.Programs;
using Xunit;

// The tests change the current directory, where gente.ini and the databases are read from.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PlanCapacitacion.Tests
{
	public class BeforeConnectTests : IDisposable
	{
		readonly string previous = Directory.GetCurrentDirectory();
		readonly GxContext context = new GxContext();

		public BeforeConnectTests()
		{
			Directory.SetCurrentDirectory(Directory.CreateTempSubdirectory().FullName);
			DataStoreUtil.LoadDataStores(context);
			context.GetSession().Set("global", new SdtsdtGlobal(context) { gxTpr_Base = "GENTE" }.ToXml(false, true, "", ""));
		}

		public void Dispose()
		{
			string folder = Directory.GetCurrentDirectory();
			Directory.SetCurrentDirectory(previous);
			Directory.Delete(folder, true);
		}

		/// <summary>
		/// Only the lines with '=' count. The expected results drop the leading xx of the encrypted
		/// texts and turn the server's colon into a comma.
		/// </summary>
		static void WriteGenteIni(string passwordKey) => File.WriteAllLines("gente.ini", new[] {
			"[Gente]", "; written by the installer", "SERVIDOR = srv:1433",
			"usuario=" + new pencryp64().executeUdp("xxsa"), passwordKey + " = " + new pencryp64().executeUdp("xxsecret") });

		GxDataStore Connect(GxDataStore dataStore)
		{
			new beforeconnectnet(context).execute(ref dataStore);
			return dataStore;
		}

		[Fact]
		public void DefaultFromGenteIniThenMasterFromTheSession()
		{
			WriteGenteIni("contraseña");
			GxConnection connection = Connect(context.DataStores[0]).Connection;
			Assert.Equal(("Database=GENTE;Server=srv,1433;", "sa", "secret"), (connection.Data, connection.UserId, connection.UserPassword));
			File.Delete("gente.ini");
			// With gente.ini deleted, a MASTER datastore is still expected to get the server and
			// credentials, with Database=master and no message.
			connection = Connect(new GxDataStore { Id = "MASTER" }).Connection;
			Assert.Equal(("Database=master;Server=srv,1433;", "sa", "secret"), (connection.Data, connection.UserId, connection.UserPassword));
			Assert.Empty(context.GX_msglist);
		}

		[Fact]
		public void PasswordUnderContrasenia()
		{
			WriteGenteIni("contrasenia");
			Assert.Equal("secret", Connect(context.DataStores[0]).Connection.UserPassword);
		}

		[Fact]
		public void WithoutGenteIniTheContextGetsTheError()
		{
			// Without gente.ini, no exception reaches the test; the error arrives as this single
			// message.
			Connect(context.DataStores[0]);
			Assert.Equal(new[] { "Error: No existe el archivo gente.ini o no se puede acceder." }, context.GX_msglist);
		}

		[Fact]
		public void EncryptedTextDecryptsBack()
		{
			string encrypted = new pencryp64().executeUdp("xxsecret");
			Assert.NotEqual("xxsecret", encrypted);
			Assert.Equal("xxsecret", new pdecryp64().executeUdp(encrypted));
		}
	}
}

/*
 * Builds filtered, paged and counting SQL over the HisLiqIR table, and assembles the credentials,
 * database name and server for a data store before it connects. beforeconnectnet reads the
 * connection SDT from the web session through get_sdt_datos_conexion. It fills a blank base from
 * the global SDT. It fills a blank server and the credentials from leegenteini, then encrypts them
 * with pencryp64 and saves them back through set_sdt_datos_conexion. It then decrypts the
 * credentials with pdecryp64 and writes them onto the connection. The session procedures share
 * state only through the session keys "datos_conexion" and "global", and every procedure's execute
 * runs initialize, then executePrivate, which ends in cleanup.
 */
using System;

using GeneXus;
using GeneXus.Application;
using GeneXus.Utils;
using GeneXus.Data;
using GeneXus.Data.ADO;
using GeneXus.Data.NTier;
using GeneXus.Data.NTier.ADO;
using GeneXus.Http;
using GeneXus.WebControls;
using GeneXus.Mail;
using GeneXus.Procedure;
using GeneXus.Printer;
using System.Text;
using System.Threading;
using System.Data.SqlClient;
namespace GeneXus.Programs {
	/// <summary>
	/// Supplies two cursors over HisLiqIR whose SQL is built at run time: cursor 0 returns one page
	/// of filtered rows and cursor 1 counts the rows matching the same filters.
	/// </summary>
	public class gx0300__default : DataStoreHelperBase, IDataStoreHelper
	{

		/// <summary>
		/// Makes sure the shared definitions exist before wrapping them, so index 0 is always the
		/// page query and index 1 the count, matching getResults and getDynamicStatement.
		/// </summary>
		public ICursor[] getCursors( )
		{
			cursorDefinitions();
			return new Cursor[] {
				new ForEachCursor(def[0])
				,new ForEachCursor(def[1])
			};
		}

		/// <summary>
		/// Static, so every instance shares one set of definitions, built on the first getCursors
		/// call and reused afterwards.
		/// </summary>
		private static CursorDef[] def;
		private void cursorDefinitions( )
		{
			if ( def == null )
			{
				 // Parameters in the order the page query's placeholders expect: the three key
				 // lower bounds, the four optional filters, then the paging bounds, which appear
				 // twice.
				 Object[] prmH002O2;
				 prmH002O2 = new Object[] {
				new ParDef("@AV6cHLFCorLiq",GXType.Int32,6,0) ,
				new ParDef("@AV7cFunId",GXType.Int32,9,0) ,
				new ParDef("@AV8cHLIId",GXType.Int16,4,0) ,
				new ParDef("@lV9cHLITitulo",GXType.NVarChar,100,0) ,
				new ParDef("@lV10cHLIDescripcion",GXType.NVarChar,100,0) ,
				new ParDef("@AV11cHLIImporte",GXType.Decimal,15,2) ,
				new ParDef("@AV12cHLICodLinea",GXType.Int16,2,0) ,
				new ParDef("@GXPagingFrom2",GXType.Int32,9,0) ,
				new ParDef("@GXPagingTo2",GXType.Int32,9,0) ,
				new ParDef("@GXPagingFrom2",GXType.Int32,9,0) ,
				new ParDef("@GXPagingTo2",GXType.Int32,9,0)
				} ;
				 // The count query takes the same first seven parameters and no paging bounds.
				 Object[] prmH002O3;
				 prmH002O3 = new Object[] {
				new ParDef("@AV6cHLFCorLiq",GXType.Int32,6,0) ,
				new ParDef("@AV7cFunId",GXType.Int32,9,0) ,
				new ParDef("@AV8cHLIId",GXType.Int16,4,0) ,
				new ParDef("@lV9cHLITitulo",GXType.NVarChar,100,0) ,
				new ParDef("@lV10cHLIDescripcion",GXType.NVarChar,100,0) ,
				new ParDef("@AV11cHLIImporte",GXType.Decimal,15,2) ,
				new ParDef("@AV12cHLICodLinea",GXType.Int16,2,0)
				} ;
				// Both definitions carry "scmdbuf" rather than fixed SQL; the real text comes from
				// getDynamicStatement at run time.
				def= new CursorDef[] {
					new CursorDef("H002O2", "scmdbuf", false, GxErrorMask.GX_NOMASK | GxErrorMask.GX_MASKLOOPLOCK, false, this,prmH002O2, 11,GxCacheFrequency.OFF ,false,false )
					,new CursorDef("H002O3", "scmdbuf", false, GxErrorMask.GX_NOMASK | GxErrorMask.GX_MASKLOOPLOCK, false, this,prmH002O3, 1,GxCacheFrequency.OFF ,false,false )
				};
			}
		}

		public void getResults( int cursor ,
                              IFieldGetter rslt ,
                              Object[] buf )
		{
			// Copies one fetched row into the caller's one-element arrays; the column positions
			// follow the select list of the matching conditional_ method.
			switch ( cursor )
			{
				// Positions 1 to 7 are HLIDescrip, HLITitulo, HLICodLine, HLIImporte, HLIId, FunId
				// and HLFCorLiq, in the order of sSelectString.
				case 0 :
					((string[]) buf[0])[0] = rslt.getString(1, 100) ;
					((string[]) buf[1])[0] = rslt.getString(2, 100) ;
					((short[]) buf[2])[0] = rslt.getShort(3) ;
					((decimal[]) buf[3])[0] = rslt.getDecimal(4) ;
					((short[]) buf[4])[0] = rslt.getShort(5) ;
					((int[]) buf[5])[0] = rslt.getInt(6) ;
					((int[]) buf[6])[0] = rslt.getInt(7) ;
					return;
				// The count query returns a single COUNT(*) column, read as a long.
				case 1 :
					((long[]) buf[0])[0] = rslt.getLong(1) ;
					return;
			}
		}

		/// <summary>
		/// Builds the page query's SQL and returns it together with an 11-slot flag array, one slot
		/// for each entry in prmH002O2. A slot is set to 1 when its filter clause is left out of
		/// the WHERE text.
		/// </summary>
		protected Object[] conditional_H002O2( IGxContext context ,
                                             string AV9cHLITitulo ,
                                             string AV10cHLIDescripcion ,
                                             decimal AV11cHLIImporte ,
                                             short AV12cHLICodLinea ,
                                             string A1199HLITitulo ,
                                             string A1200HLIDescrip ,
                                             decimal A1201HLIImporte ,
                                             short A1202HLICodLine ,
                                             int AV6cHLFCorLiq ,
                                             int AV7cFunId ,
                                             short AV8cHLIId )
		{
			StringBuilder sWhereString = new StringBuilder();
			String scmdbuf;
			// Slots 3 to 6 line up with the title, description, amount and line-code parameters;
			// the other slots stay 0 because those clauses are always present.
			short[] GXv_int4 = new short[11];
			Object[] GXv_Object5 = new Object[2];
			String sSelectString;
			String sFromString;
			String sOrderString;
			sSelectString = " [HLIDescrip], [HLITitulo], [HLICodLine], [HLIImporte], [HLIId], [FunId], [HLFCorLiq]";
			sFromString = " FROM [HisLiqIR] WITH (NOLOCK)";
			sOrderString = "";
			// The three key lower bounds always apply, so a caller passing zeros gets every row
			// whose keys are not negative.
			AddWhere(sWhereString, "([HLFCorLiq] >= @AV6cHLFCorLiq and [FunId] >= @AV7cFunId and [HLIId] >= @AV8cHLIId)");
			// A text filter counts only if it is not blank after trailing spaces are trimmed, so a
			// value of spaces alone applies no title filter.
			if ( ! String.IsNullOrEmpty(StringUtil.RTrim( AV9cHLITitulo)) )
			{
				AddWhere(sWhereString, "([HLITitulo] like @lV9cHLITitulo)");
			}
			else
			{
				GXv_int4[3] = 1;
			}
			if ( ! String.IsNullOrEmpty(StringUtil.RTrim( AV10cHLIDescripcion)) )
			{
				AddWhere(sWhereString, "([HLIDescrip] like @lV10cHLIDescripcion)");
			}
			else
			{
				GXv_int4[4] = 1;
			}
			// Zero means no amount filter, so the query cannot ask for amounts of at least 0 as a
			// distinct filter; for example, 150.00 adds HLIImporte >= 150.00.
			if ( ! (Convert.ToDecimal(0)==AV11cHLIImporte) )
			{
				AddWhere(sWhereString, "([HLIImporte] >= @AV11cHLIImporte)");
			}
			else
			{
				GXv_int4[5] = 1;
			}
			// Same rule as the amount: a line code of 0 leaves the column unfiltered.
			if ( ! (0==AV12cHLICodLinea) )
			{
				AddWhere(sWhereString, "([HLICodLine] >= @AV12cHLICodLinea)");
			}
			else
			{
				GXv_int4[6] = 1;
			}
			// The row numbers follow the key order (HLFCorLiq, FunId, HLIId), so a given page
			// boundary falls at the same place on each call as long as the data is unchanged.
			sOrderString = sOrderString + " ORDER BY [HLFCorLiq], [FunId], [HLIId]";
			// The inner query numbers each matching row, and the outer query keeps only the rows
			// inside the requested window.
			scmdbuf = "SELECT * FROM (SELECT " + sSelectString + ", ROW_NUMBER() OVER (" + sOrderString + " ) AS GX_ROW_NUMBER";
			scmdbuf = scmdbuf + sFromString + sWhereString;
			// When To is below From, the upper bound becomes the largest bigint. For example,
			// From=11 and To=20 returns rows 11 to 20, while From=11 and To=0 returns rows 11
			// onward.
			scmdbuf = scmdbuf + ") AS GX_CTE WHERE GX_ROW_NUMBER >= @GXPagingFrom2 AND GX_ROW_NUMBER <= (CASE WHEN (@GXPagingTo2 < @GXPagingFrom2) THEN CAST(0x7FFFFFFFFFFFFFFF AS bigint) ELSE @GXPagingTo2 END)";
			// Tells SQL Server to optimise for returning the first 11 rows quickly.
			scmdbuf += " OPTION (FAST 11)";
			// Slot 0 is the SQL text and slot 1 the parameter flags; getDynamicStatement hands
			// this pair back unchanged.
			GXv_Object5[0] = scmdbuf;
			GXv_Object5[1] = GXv_int4;
			return GXv_Object5 ;
		}

		/// <summary>
		/// Builds the count query with exactly the same filter rules as conditional_H002O2, so the
		/// count matches the number of rows the paged query can return across all pages.
		/// </summary>
		protected Object[] conditional_H002O3( IGxContext context ,
                                             string AV9cHLITitulo ,
                                             string AV10cHLIDescripcion ,
                                             decimal AV11cHLIImporte ,
                                             short AV12cHLICodLinea ,
                                             string A1199HLITitulo ,
                                             string A1200HLIDescrip ,
                                             decimal A1201HLIImporte ,
                                             short A1202HLICodLine ,
                                             int AV6cHLFCorLiq ,
                                             int AV7cFunId ,
                                             short AV8cHLIId )
		{
			StringBuilder sWhereString = new StringBuilder();
			String scmdbuf;
			// Seven slots, one for each entry in prmH002O3, with no paging slots.
			short[] GXv_int6 = new short[7];
			Object[] GXv_Object7 = new Object[2];
			scmdbuf = "SELECT COUNT(*) FROM [HisLiqIR] WITH (NOLOCK)";
			AddWhere(sWhereString, "([HLFCorLiq] >= @AV6cHLFCorLiq and [FunId] >= @AV7cFunId and [HLIId] >= @AV8cHLIId)");
			if ( ! String.IsNullOrEmpty(StringUtil.RTrim( AV9cHLITitulo)) )
			{
				AddWhere(sWhereString, "([HLITitulo] like @lV9cHLITitulo)");
			}
			else
			{
				GXv_int6[3] = 1;
			}
			if ( ! String.IsNullOrEmpty(StringUtil.RTrim( AV10cHLIDescripcion)) )
			{
				AddWhere(sWhereString, "([HLIDescrip] like @lV10cHLIDescripcion)");
			}
			else
			{
				GXv_int6[4] = 1;
			}
			if ( ! (Convert.ToDecimal(0)==AV11cHLIImporte) )
			{
				AddWhere(sWhereString, "([HLIImporte] >= @AV11cHLIImporte)");
			}
			else
			{
				GXv_int6[5] = 1;
			}
			if ( ! (0==AV12cHLICodLinea) )
			{
				AddWhere(sWhereString, "([HLICodLine] >= @AV12cHLICodLinea)");
			}
			else
			{
				GXv_int6[6] = 1;
			}
			scmdbuf = scmdbuf + sWhereString;
			GXv_Object7[0] = scmdbuf;
			GXv_Object7[1] = GXv_int6;
			return GXv_Object7 ;
		}

		/// <summary>
		/// Routes a cursor index to its SQL builder. dynConstraints must hold eleven values in the
		/// declared order and with those exact types, or the casts throw.
		/// </summary>
		public override Object[] getDynamicStatement( int cursor ,
                                                    IGxContext context ,
                                                    Object[] dynConstraints )
		{
			switch ( cursor )
			{
					case 0 :
					return conditional_H002O2(context, (string)dynConstraints[0] , (string)dynConstraints[1] , (decimal)dynConstraints[2] , (short)dynConstraints[3] , (string)dynConstraints[4] , (string)dynConstraints[5] , (decimal)dynConstraints[6] , (short)dynConstraints[7] , (int)dynConstraints[8] , (int)dynConstraints[9] , (short)dynConstraints[10] );
					case 1 :
					return conditional_H002O3(context, (string)dynConstraints[0] , (string)dynConstraints[1] , (decimal)dynConstraints[2] , (short)dynConstraints[3] , (string)dynConstraints[4] , (string)dynConstraints[5] , (decimal)dynConstraints[6] , (short)dynConstraints[7] , (int)dynConstraints[8] , (int)dynConstraints[9] , (short)dynConstraints[10] );
			}
			// Any other cursor index falls through to the base helper.
			return base.getDynamicStatement(cursor, context, dynConstraints);
		}

	}

	/// <summary>
	/// Fills in a data store's user, password, database and server from session data, falling back
	/// to the global SDT and to leegenteini when values are blank.
	/// </summary>
	public class beforeconnectnet : GXProcedure
	{
		/// <summary>
		/// A standalone instance owns a new context and loads the data stores itself; IsMain makes
		/// cleanup close that context's connections.
		/// </summary>
		public beforeconnectnet( )
		{
			context = new GxContext( ) ;
			DataStoreUtil.LoadDataStores( context);
			IsMain = true ;
			context.SetDefaultTheme("GenteagCarmine");
		}

		/// <summary>
		/// Runs inside the caller's context; IsMain is false so cleanup leaves the caller's
		/// connections open.
		/// </summary>
		public beforeconnectnet( IGxContext context )
		{
			this.context = context;
			IsMain = false;
		}

		/// <summary>
		/// The data store is changed in place and handed back through the same ref argument.
		/// </summary>
		public void execute( ref GxDataStore aP0_DBConnection )
		{
			this.AV11DBConnection = aP0_DBConnection;
			initialize();
			executePrivate();
			aP0_DBConnection=this.AV11DBConnection;
		}

		/// <summary>
		/// Runs execute using the private field as the ref holder and returns the updated data
		/// store.
		/// </summary>
		public GxDataStore executeUdp( )
		{
			this.execute(ref aP0_DBConnection);
			return AV11DBConnection;
		}

		/// <summary>
		/// Sets up a separate instance with its own context copied from this one, then queues that
		/// instance's work on the thread pool and returns without waiting.
		/// </summary>
		public void executeSubmit( ref GxDataStore aP0_DBConnection )
		{
			beforeconnectnet objbeforeconnectnet;
			objbeforeconnectnet = new beforeconnectnet();
			objbeforeconnectnet.AV11DBConnection = aP0_DBConnection;
			objbeforeconnectnet.context.SetSubmitInitialConfig(context);
			objbeforeconnectnet.initialize();
			ThreadPool.QueueUserWorkItem(PropagateCulture(new WaitCallback(executePrivateCatch)),objbeforeconnectnet);
			aP0_DBConnection=this.AV11DBConnection;
		}

		/// <summary>
		/// Writes any exception from the queued run to the event log, then rethrows it.
		/// </summary>
		private void executePrivateCatch(object stateInfo)
		{
			try
			{
				((beforeconnectnet)stateInfo).executePrivate();
			}
			catch ( Exception e )
			{
				GXUtil.SaveToEventLog("PlanCapacitacion", e); 
				throw;
			}
		}

		void executePrivate( )
		{
			// Starts from the connection data held in the session; get_sdt_datos_conexion returns
			// an empty SDT loaded from whatever XML is stored.
			new get_sdt_datos_conexion(context ).execute( out  AV16SDT_Datos_Conexion) ;
			// Only the base name is taken from the global SDT, and only when the session copy has
			// none after trimming.
			if ( String.IsNullOrEmpty(StringUtil.RTrim( StringUtil.Trim( AV16SDT_Datos_Conexion.gxTpr_Base))) )
			{
				new get_sdtglobal(context ).execute( out  AV15sdtGlobal) ;
				AV16SDT_Datos_Conexion.gxTpr_Base = AV15sdtGlobal.gxTpr_Base;
			}
			// A blank server triggers reading the server and both credentials from leegenteini;
			// when a server is already present, the session's user and password are used as they
			// are.
			if ( String.IsNullOrEmpty(StringUtil.RTrim( StringUtil.Trim( AV16SDT_Datos_Conexion.gxTpr_Servidor))) )
			{
				new leegenteini(context ).execute( "servidor", out  AV14valor, out  AV13retN) ;
				// A zero return code is the only case that reads further keys; any other code adds
				// the error message to the message list and leaves the server blank.
				if ( AV13retN == 0 )
				{
					// Colons become commas, so "host:1433" is stored as "host,1433".
					AV16SDT_Datos_Conexion.gxTpr_Servidor = StringUtil.StringReplace( AV14valor, ":", ",");
					new leegenteini(context ).execute( "usuario", out  AV14valor, out  AV13retN) ;
					GXt_char1 = AV14valor;
					new pdecryp64(context ).execute(  AV14valor, out  GXt_char1) ;
					AV14valor = GXt_char1;
					// Keeps up to 100 characters starting at position 3 of the decrypted value, so
					// the leading characters are dropped before the value is used.
					AV14valor = StringUtil.Substring( AV14valor, 3, 100);
					AV16SDT_Datos_Conexion.gxTpr_Usuariobd = AV14valor;
					// Tries the key spelled with ñ first, and falls back to the ASCII spelling
					// only if that returns a blank value.
					new leegenteini(context ).execute( "contraseña", out  AV14valor, out  AV13retN) ;
					if ( String.IsNullOrEmpty(StringUtil.RTrim( AV14valor)) )
					{
						new leegenteini(context ).execute( "contrasenia", out  AV14valor, out  AV13retN) ;
					}
					GXt_char1 = AV14valor;
					new pdecryp64(context ).execute(  AV14valor, out  GXt_char1) ;
					AV14valor = GXt_char1;
					AV14valor = StringUtil.Substring( AV14valor, 3, 100);
					AV16SDT_Datos_Conexion.gxTpr_Contraseniabd = AV14valor;
					// The credentials are encrypted again before saving, so the session copy
					// always holds encrypted values, which the unconditional decryption below
					// relies on.
					GXt_char1 = "";
					new pencryp64(context ).execute(  AV16SDT_Datos_Conexion.gxTpr_Usuariobd, out  GXt_char1) ;
					AV16SDT_Datos_Conexion.gxTpr_Usuariobd = GXt_char1;
					GXt_char1 = "";
					new pencryp64(context ).execute(  AV16SDT_Datos_Conexion.gxTpr_Contraseniabd, out  GXt_char1) ;
					AV16SDT_Datos_Conexion.gxTpr_Contraseniabd = GXt_char1;
					new set_sdt_datos_conexion(context ).execute(  AV16SDT_Datos_Conexion) ;
				}
				else
				{
					Gx_msg = "Error: No existe el archivo gente.ini o no se puede acceder.";
					GX_msglist.addItem(Gx_msg);
				}
			}
			// Runs on every path: session credentials are stored encrypted, so they must be
			// decrypted here before they are put on the connection.
			GXt_char1 = "";
			new pdecryp64(context ).execute(  AV16SDT_Datos_Conexion.gxTpr_Usuariobd, out  GXt_char1) ;
			AV16SDT_Datos_Conexion.gxTpr_Usuariobd = GXt_char1;
			GXt_char1 = "";
			new pdecryp64(context ).execute(  AV16SDT_Datos_Conexion.gxTpr_Contraseniabd, out  GXt_char1) ;
			AV16SDT_Datos_Conexion.gxTpr_Contraseniabd = GXt_char1;
			// Picks the database from the data store's id, compared case-insensitively: DEFAULT
			// uses the configured base, and the other two recognised ids map to fixed names. Any
			// other id leaves the base empty, as set by initialize.
			if ( StringUtil.StrCmp(StringUtil.Upper( AV11DBConnection.Id), "DEFAULT") == 0 )
			{
				AV9base = AV16SDT_Datos_Conexion.gxTpr_Base;
			}
			else if ( StringUtil.StrCmp(StringUtil.Upper( AV11DBConnection.Id), "MASTER") == 0 )
			{
				AV9base = "master";
			}
			else if ( StringUtil.StrCmp(StringUtil.Upper( AV11DBConnection.Id), "TELLAVIO_MASTER") == 0 )
			{
				AV9base = "TELLAVIO_MASTER";
			}
			AV11DBConnection.Connection.UserId = AV16SDT_Datos_Conexion.gxTpr_Usuariobd;
			AV11DBConnection.Connection.UserPassword = AV16SDT_Datos_Conexion.gxTpr_Contraseniabd;
			// Builds the connection data from the chosen base and the server, again turning ':'
			// into ','. For example, base "x" and server "h:1433" give
			// "Database=x;Server=h,1433;".
			AV11DBConnection.Connection.Data = "Database=" + AV9base + ";Server=" + StringUtil.StringReplace( AV16SDT_Datos_Conexion.gxTpr_Servidor, ":", ",") + ";";
			AV11DBConnection.Connection.ShowPrompt = 2;
			// executePrivate ends by calling cleanup itself, so callers of execute do not call it
			// again.
			cleanup();
		}

		/// <summary>
		/// Closes the context's connections only when this instance owns its context, then ends the
		/// procedure.
		/// </summary>
		public override void cleanup( )
		{
			CloseOpenCursors();
			if ( IsMain )
			{
				context.CloseConnections();
			}
			ExitApp();
		}

		protected void CloseOpenCursors( )
		{
		}

		/// <summary>
		/// Resets every working variable, so a reused instance starts each run from empty SDTs and
		/// blank strings.
		/// </summary>
		public override void initialize( )
		{
			AV16SDT_Datos_Conexion = new SdtSDT_Datos_Conexion(context);
			AV15sdtGlobal = new SdtsdtGlobal(context);
			AV14valor = "";
			Gx_msg = "";
			GXt_char1 = "";
			AV9base = "";
			context.Gx_err = 0;
		}

		/// <summary>
		/// Return code from leegenteini; zero lets the server and credential reads continue.
		/// </summary>
		private short AV13retN ;
		private string AV14valor ;
		private string Gx_msg ;
		/// <summary>
		/// Scratch holder for the out results of the encryption and decryption calls.
		/// </summary>
		private string GXt_char1 ;
		/// <summary>
		/// Database name chosen from the data store id; it stays empty for ids that are not
		/// recognised.
		/// </summary>
		private string AV9base ;
		private GxDataStore aP0_DBConnection ;
		private GxDataStore AV11DBConnection ;
		private SdtsdtGlobal AV15sdtGlobal ;
		private SdtSDT_Datos_Conexion AV16SDT_Datos_Conexion ;
	}

	/// <summary>
	/// Stores the connection SDT in the web session as XML under "datos_conexion", the key that
	/// get_sdt_datos_conexion reads.
	/// </summary>
	public class set_sdt_datos_conexion : GXProcedure
	{
		public set_sdt_datos_conexion( )
		{
			context = new GxContext( ) ;
			DataStoreUtil.LoadDataStores( context);
			IsMain = true ;
			context.SetDefaultTheme("GenteagCarmine");
		}

		public set_sdt_datos_conexion( IGxContext context )
		{
			this.context = context;
			IsMain = false;
		}

		public void execute( SdtSDT_Datos_Conexion aP0_SDT_Datos_Conexion )
		{
			this.AV8SDT_Datos_Conexion = aP0_SDT_Datos_Conexion;
			initialize();
			executePrivate();
		}

		public void executeSubmit( SdtSDT_Datos_Conexion aP0_SDT_Datos_Conexion )
		{
			set_sdt_datos_conexion objset_sdt_datos_conexion;
			objset_sdt_datos_conexion = new set_sdt_datos_conexion();
			objset_sdt_datos_conexion.AV8SDT_Datos_Conexion = aP0_SDT_Datos_Conexion;
			objset_sdt_datos_conexion.context.SetSubmitInitialConfig(context);
			objset_sdt_datos_conexion.initialize();
			ThreadPool.QueueUserWorkItem(PropagateCulture(new WaitCallback(executePrivateCatch)),objset_sdt_datos_conexion);
		}

		private void executePrivateCatch(object stateInfo)
		{
			try
			{
				((set_sdt_datos_conexion)stateInfo).executePrivate();
			}
			catch ( Exception e )
			{
				GXUtil.SaveToEventLog("PlanCapacitacion", e); 
				throw;
			}
		}

		/// <summary>
		/// Serialises the SDT and overwrites any earlier value under the same session key.
		/// </summary>
		void executePrivate( )
		{
			AV9WebSession.Set("datos_conexion", AV8SDT_Datos_Conexion.ToXml(false, true, "", ""));
			cleanup();
		}

		public override void cleanup( )
		{
			CloseOpenCursors();
			if ( IsMain )
			{
				context.CloseConnections();
			}
			ExitApp();
		}

		protected void CloseOpenCursors( )
		{
		}

		public override void initialize( )
		{
			AV9WebSession = context.GetSession();
			context.Gx_err = 0;
		}

		private IGxSession AV9WebSession ;
		private SdtSDT_Datos_Conexion AV8SDT_Datos_Conexion ;
	}

	/// <summary>
	/// Encrypts a string with Encrypt64, using the same key literal that pdecryp64 decrypts with.
	/// </summary>
	public class pencryp64 : GXProcedure
	{
		public pencryp64( )
		{
			context = new GxContext( ) ;
			DataStoreUtil.LoadDataStores( context);
			IsMain = true ;
			context.SetDefaultTheme("GenteagCarmine");
		}

		public pencryp64( IGxContext context )
		{
			this.context = context;
			IsMain = false;
		}

		/// <summary>
		/// The result comes back through the out argument; the text field is cleared first so a
		/// failed run does not return a value left from an earlier call.
		/// </summary>
		public void execute( string aP0_Texto ,
                           out string aP1_textoEnc )
		{
			this.AV8Texto = aP0_Texto;
			this.AV9textoEnc = "" ;
			initialize();
			executePrivate();
			aP1_textoEnc=this.AV9textoEnc;
		}

		public string executeUdp( string aP0_Texto )
		{
			execute(aP0_Texto, out aP1_textoEnc);
			return AV9textoEnc ;
		}

		public void executeSubmit( string aP0_Texto ,
                                 out string aP1_textoEnc )
		{
			pencryp64 objpencryp64;
			objpencryp64 = new pencryp64();
			objpencryp64.AV8Texto = aP0_Texto;
			objpencryp64.AV9textoEnc = "" ;
			objpencryp64.context.SetSubmitInitialConfig(context);
			objpencryp64.initialize();
			ThreadPool.QueueUserWorkItem(PropagateCulture(new WaitCallback(executePrivateCatch)),objpencryp64);
			aP1_textoEnc=this.AV9textoEnc;
		}

		private void executePrivateCatch(object stateInfo)
		{
			try
			{
				((pencryp64)stateInfo).executePrivate();
			}
			catch ( Exception e )
			{
				GXUtil.SaveToEventLog("PlanCapacitacion", e); 
				throw;
			}
		}

		void executePrivate( )
		{
			// pdecryp64 reverses this only because both classes pass the same key literal, so
			// changing one key without the other breaks every stored credential.
			AV9textoEnc = Encrypt64( AV8Texto, "ENCRYPTION_KEY_PLACEHOLDER");
			cleanup();
		}

		public override void cleanup( )
		{
			CloseOpenCursors();
			if ( IsMain )
			{
				context.CloseConnections();
			}
			ExitApp();
		}

		protected void CloseOpenCursors( )
		{
		}

		public override void initialize( )
		{
			AV9textoEnc = "";
			context.Gx_err = 0;
		}

		private string AV8Texto ;
		private string AV9textoEnc ;
		private string aP1_textoEnc ;
	}

	/// <summary>
	/// Decrypts text produced by pencryp64, using the same key literal.
	/// </summary>
	public class pdecryp64 : GXProcedure
	{
		public pdecryp64( )
		{
			context = new GxContext( ) ;
			DataStoreUtil.LoadDataStores( context);
			IsMain = true ;
			context.SetDefaultTheme("GenteagCarmine");
		}

		public pdecryp64( IGxContext context )
		{
			this.context = context;
			IsMain = false;
		}

		/// <summary>
		/// Clears the output before running, so the caller gets an empty string unless Decrypt64
		/// produces a value.
		/// </summary>
		public void execute( string aP0_textoEnc ,
                           out string aP1_Texto )
		{
			this.AV9textoEnc = aP0_textoEnc;
			this.AV8Texto = "" ;
			initialize();
			executePrivate();
			aP1_Texto=this.AV8Texto;
		}

		public string executeUdp( string aP0_textoEnc )
		{
			execute(aP0_textoEnc, out aP1_Texto);
			return AV8Texto ;
		}

		public void executeSubmit( string aP0_textoEnc ,
                                 out string aP1_Texto )
		{
			pdecryp64 objpdecryp64;
			objpdecryp64 = new pdecryp64();
			objpdecryp64.AV9textoEnc = aP0_textoEnc;
			objpdecryp64.AV8Texto = "" ;
			objpdecryp64.context.SetSubmitInitialConfig(context);
			objpdecryp64.initialize();
			ThreadPool.QueueUserWorkItem(PropagateCulture(new WaitCallback(executePrivateCatch)),objpdecryp64);
			aP1_Texto=this.AV8Texto;
		}

		private void executePrivateCatch(object stateInfo)
		{
			try
			{
				((pdecryp64)stateInfo).executePrivate();
			}
			catch ( Exception e )
			{
				GXUtil.SaveToEventLog("PlanCapacitacion", e); 
				throw;
			}
		}

		void executePrivate( )
		{
			AV8Texto = Decrypt64( AV9textoEnc, "ENCRYPTION_KEY_PLACEHOLDER");
			cleanup();
		}

		public override void cleanup( )
		{
			CloseOpenCursors();
			if ( IsMain )
			{
				context.CloseConnections();
			}
			ExitApp();
		}

		protected void CloseOpenCursors( )
		{
		}

		public override void initialize( )
		{
			AV8Texto = "";
			context.Gx_err = 0;
		}

		private string AV9textoEnc ;
		private string AV8Texto ;
		private string aP1_Texto ;
	}

	/// <summary>
	/// Loads the connection SDT from the XML that set_sdt_datos_conexion stored in the session
	/// under "datos_conexion".
	/// </summary>
	public class get_sdt_datos_conexion : GXProcedure
	{
		public get_sdt_datos_conexion( )
		{
			context = new GxContext( ) ;
			DataStoreUtil.LoadDataStores( context);
			IsMain = true ;
			context.SetDefaultTheme("GenteagCarmine");
		}

		public get_sdt_datos_conexion( IGxContext context )
		{
			this.context = context;
			IsMain = false;
		}

		/// <summary>
		/// A fresh SDT is created for each call, so values from an earlier run never carry over.
		/// </summary>
		public void execute( out SdtSDT_Datos_Conexion aP0_SDT_Datos_Conexion )
		{
			this.AV8SDT_Datos_Conexion = new SdtSDT_Datos_Conexion(context) ;
			initialize();
			executePrivate();
			aP0_SDT_Datos_Conexion=this.AV8SDT_Datos_Conexion;
		}

		public SdtSDT_Datos_Conexion executeUdp( )
		{
			execute(out aP0_SDT_Datos_Conexion);
			return AV8SDT_Datos_Conexion ;
		}

		public void executeSubmit( out SdtSDT_Datos_Conexion aP0_SDT_Datos_Conexion )
		{
			get_sdt_datos_conexion objget_sdt_datos_conexion;
			objget_sdt_datos_conexion = new get_sdt_datos_conexion();
			objget_sdt_datos_conexion.AV8SDT_Datos_Conexion = new SdtSDT_Datos_Conexion(context) ;
			objget_sdt_datos_conexion.context.SetSubmitInitialConfig(context);
			objget_sdt_datos_conexion.initialize();
			ThreadPool.QueueUserWorkItem(PropagateCulture(new WaitCallback(executePrivateCatch)),objget_sdt_datos_conexion);
			aP0_SDT_Datos_Conexion=this.AV8SDT_Datos_Conexion;
		}

		private void executePrivateCatch(object stateInfo)
		{
			try
			{
				((get_sdt_datos_conexion)stateInfo).executePrivate();
			}
			catch ( Exception e )
			{
				GXUtil.SaveToEventLog("PlanCapacitacion", e); 
				throw;
			}
		}

		void executePrivate( )
		{
			// Fills the SDT from the session XML; what happens when nothing is stored is left to
			// FromXml.
			AV8SDT_Datos_Conexion.FromXml(AV9Session.Get("datos_conexion"), null, "", "");
			cleanup();
		}

		public override void cleanup( )
		{
			CloseOpenCursors();
			if ( IsMain )
			{
				context.CloseConnections();
			}
			ExitApp();
		}

		protected void CloseOpenCursors( )
		{
		}

		public override void initialize( )
		{
			AV8SDT_Datos_Conexion = new SdtSDT_Datos_Conexion(context);
			AV9Session = context.GetSession();
			context.Gx_err = 0;
		}

		private IGxSession AV9Session ;
		private SdtSDT_Datos_Conexion aP0_SDT_Datos_Conexion ;
		private SdtSDT_Datos_Conexion AV8SDT_Datos_Conexion ;
	}

	/// <summary>
	/// Loads the global SDT from the XML stored in the session under "global"; beforeconnectnet
	/// uses it only to supply a missing base name.
	/// </summary>
	public class get_sdtglobal : GXProcedure
	{
		public get_sdtglobal( )
		{
			context = new GxContext( ) ;
			DataStoreUtil.LoadDataStores( context);
			IsMain = true ;
			context.SetDefaultTheme("GenteagCarmine");
		}

		public get_sdtglobal( IGxContext context )
		{
			this.context = context;
			IsMain = false;
		}

		public void execute( out SdtsdtGlobal aP0_SdtGlobal )
		{
			this.AV9SdtGlobal = new SdtsdtGlobal(context) ;
			initialize();
			executePrivate();
			aP0_SdtGlobal=this.AV9SdtGlobal;
		}

		public SdtsdtGlobal executeUdp( )
		{
			execute(out aP0_SdtGlobal);
			return AV9SdtGlobal ;
		}

		public void executeSubmit( out SdtsdtGlobal aP0_SdtGlobal )
		{
			get_sdtglobal objget_sdtglobal;
			objget_sdtglobal = new get_sdtglobal();
			objget_sdtglobal.AV9SdtGlobal = new SdtsdtGlobal(context) ;
			objget_sdtglobal.context.SetSubmitInitialConfig(context);
			objget_sdtglobal.initialize();
			ThreadPool.QueueUserWorkItem(PropagateCulture(new WaitCallback(executePrivateCatch)),objget_sdtglobal);
			aP0_SdtGlobal=this.AV9SdtGlobal;
		}

		private void executePrivateCatch(object stateInfo)
		{
			try
			{
				((get_sdtglobal)stateInfo).executePrivate();
			}
			catch ( Exception e )
			{
				GXUtil.SaveToEventLog("PlanCapacitacion", e); 
				throw;
			}
		}

		void executePrivate( )
		{
			// Reads the "global" key, which is separate from the "datos_conexion" key used by the
			// connection procedures.
			AV9SdtGlobal.FromXml(AV8Session.Get("global"), null, "", "");
			cleanup();
		}

		public override void cleanup( )
		{
			CloseOpenCursors();
			if ( IsMain )
			{
				context.CloseConnections();
			}
			ExitApp();
		}

		protected void CloseOpenCursors( )
		{
		}

		public override void initialize( )
		{
			AV9SdtGlobal = new SdtsdtGlobal(context);
			AV8Session = context.GetSession();
			context.Gx_err = 0;
		}

		private IGxSession AV8Session ;
		private SdtsdtGlobal aP0_SdtGlobal ;
		private SdtsdtGlobal AV9SdtGlobal ;
	}

}

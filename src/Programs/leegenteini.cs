/*
 * Looks up a key in gente.ini, read from the current directory. execute returns the trimmed text
 * after the first '=' of the first line whose part before the '=' equals the key, both sides
 * compared trimmed and upper-cased. A key that is not found leaves the value empty and the code 0,
 * while a file that can't be read gives code 1.
 */
using System;
using System.IO;
using GeneXus.Application;
using GeneXus.Data.NTier;
using GeneXus.Procedure;
using GeneXus.Utils;
namespace GeneXus.Programs {
	public class leegenteini : GXProcedure
	{
		public leegenteini( )
		{
			context = new GxContext( ) ;
			DataStoreUtil.LoadDataStores( context);
			IsMain = true ;
			context.SetDefaultTheme("GenteagCarmine");
		}

		public leegenteini( IGxContext context )
		{
			this.context = context;
			IsMain = false;
		}

		public void execute( string aP0_clave ,
                           out string aP1_valor ,
                           out short aP2_retN )
		{
			this.AV8clave = aP0_clave;
			this.AV9valor = "" ;
			this.AV10retN = 0 ;
			initialize();
			executePrivate();
			aP1_valor=this.AV9valor;
			aP2_retN=this.AV10retN;
		}

		void executePrivate( )
		{
			try
			{
				foreach ( string AV11linea in File.ReadAllLines( "gente.ini") )
				{
					// A line with no '=', such as a section header, is skipped; "SERVIDOR =
					// srv:1433" with key "servidor" gives "srv:1433".
					AV12pos = AV11linea.IndexOf( '=');
					if ( ( AV12pos >= 0 ) && ( StringUtil.StrCmp(StringUtil.Upper( StringUtil.Trim( AV11linea.Substring( 0, AV12pos))), StringUtil.Upper( StringUtil.Trim( AV8clave))) == 0 ) )
					{
						AV9valor = StringUtil.Trim( AV11linea.Substring( AV12pos+1));
						break;
					}
				}
			}
			catch ( IOException )
			{
				AV10retN = 1;
			}
			catch ( UnauthorizedAccessException )
			{
				AV10retN = 1;
			}
			cleanup();
		}

		public override void cleanup( )
		{
			CloseOpenCursors();
			// Connections are closed only when the parameterless constructor made the context.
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
			AV12pos = 0;
			context.Gx_err = 0;
		}

		private short AV10retN ;
		private int AV12pos ;
		private string AV8clave ;
		private string AV9valor ;
	}

}

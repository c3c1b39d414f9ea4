// Stand-in for the GeneXus .NET runtime (GxClasses), which no registry here serves: the base of the procedures.
using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using GeneXus.Application;
using GeneXus.Utils;

namespace GeneXus.Procedure
{
	public class GXProcedure
	{
		protected IGxContext context;
		protected bool IsMain;

		protected msglist GX_msglist => context.GX_msglist;

		public virtual void initialize() { }

		public virtual void cleanup() { }

		// The host (the web application) goes on after a procedure ends: nothing to exit.
		protected void ExitApp() { }

		protected WaitCallback PropagateCulture(WaitCallback callback)
		{
			CultureInfo culture = CultureInfo.CurrentCulture;
			return state => { CultureInfo.CurrentCulture = culture; callback(state); };
		}

		protected string Encrypt64(string text, string key)
		{
			using (Aes aes = KeyedAes(key))
				return Convert.ToBase64String(aes.EncryptEcb(Encoding.UTF8.GetBytes(text), PaddingMode.PKCS7));
		}

		protected string Decrypt64(string text, string key)
		{
			try
			{
				using (Aes aes = KeyedAes(key))
					return Encoding.UTF8.GetString(aes.DecryptEcb(Convert.FromBase64String(text), PaddingMode.PKCS7));
			}
			catch (FormatException) { return ""; }
			catch (CryptographicException) { return ""; }
		}

		static Aes KeyedAes(string key)
		{
			Aes aes = Aes.Create();
			aes.Key = SHA256.HashData(Encoding.UTF8.GetBytes(key));
			return aes;
		}
	}
}

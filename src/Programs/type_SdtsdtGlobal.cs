/*
 * Carries one string, Base, as the XML element sdtGlobal; Program and the tests store its ToXml
 * output in the session under "global", with Base set to the base name.
 */
using System;
using System.Xml.Serialization;
using GeneXus.Application;
using GeneXus.Utils;
namespace GeneXus.Programs {
	[XmlRoot(ElementName="sdtGlobal")]
	public class SdtsdtGlobal : GxUserType
	{
		public SdtsdtGlobal( )
		{
			/* Constructor for serialization */
			gxTv_SdtsdtGlobal_Base = "";
		}

		public SdtsdtGlobal( IGxContext context ) : this( )
		{
			this.context = context;
		}

		[XmlElement(ElementName="Base")]
		public string gxTpr_Base
		{
			get {
				return gxTv_SdtsdtGlobal_Base;
			}
			set {
				gxTv_SdtsdtGlobal_Base = value;
			}
		}

		protected string gxTv_SdtsdtGlobal_Base ;
	}

}

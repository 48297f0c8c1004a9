/*
 * Exposes Christmas delivery settings as typed properties, each mapping to one same-named key
 * through the inherited Boolean, Int, Get and Set helpers.
 */
using System;
using System.Web;
using System.Web.Security;


namespace PelneTix.RalviLio.Core.Settings
{
	public class XmasSettings : BaseSettings
	{
		public bool ShowXmasDeliveryBanner
		{
			// Coalesces a null from Boolean to true, so the banner defaults to shown.
			get => Boolean( "ShowXmasDeliveryBanner", true ) ?? true;
			set => Set( "ShowXmasDeliveryBanner", value );
		}


		/// <summary>
		/// Passes Int's nullable result through unchanged, so callers can receive null.
		/// </summary>
		public int? LastXmasDeliveryDay
		{
			get { return Int( "LastXmasDeliveryDay" ); }
			set { Set( "LastXmasDeliveryDay", value ); }
		}


		public string XmasDeliveryTitle
		{
			get { return Get( "XmasDeliveryTitle" ); }
			set { Set( "XmasDeliveryTitle", value ); }
		}


		public string LastXmasDeliveryDate
		{
			get { return Get( "LastXmasDeliveryDate" ); }
			set { Set( "LastXmasDeliveryDate", value ); }
		}


		public string XmasDeliveryNote
		{
			get { return Get( "XmasDeliveryNote" ); }
			set { Set( "XmasDeliveryNote", value ); }
		}
	}
}

/*
 * Typed shipping settings read from BaseSettings keys, several under a "Couriers." prefix rather
 * than the property name, with fallbacks when unset. A stored set of address validation rules
 * replaces the built-in list entirely. The dispatch-note cutoff is kept as "hh:mm" text and parsed
 * back on each read.
 */
using System;
using System.Web;
using PelneTix.RalviLio.Core.Enums;
using PelneTix.RalviLio.Core.Models;
using Address = PelneTix.RalviLio.Core.Interfaces.IAddress;

namespace PelneTix.RalviLio.Core.Settings
{
	public class ShippingSettings : BaseSettings
	{
		public CourierSettings Couriers_Live => GetSettingsModel<CourierSettings>("Couriers.Live");
		public CourierSettings Couriers_Test => GetSettingsModel<CourierSettings>("Couriers.Test");

		public bool UseRoyalMailSMSNotifications { get => Boolean("Couriers.UseRoyalMailSMSNotifications", false) ?? false; set => Set("Couriers.UseRoyalMailSMSNotifications", value); }

		public bool UseRoyalMailV4SMSNotifications { get => Boolean("Couriers.UseRoyalMailV4SMSNotifications", false) ?? false; set => Set("Couriers.UseRoyalMailV4SMSNotifications", value); }

		public int ShippingBoxWeight { get => Int("ShippingBoxWeight") ?? 200; set => Set("ShippingBoxWeight", value); }
		public int ShippingWeightUpgrade { get => Int("ShippingWeightUpgrade") ?? 6000; set => Set("ShippingWeightUpgrade", value); }

		public ValidationRule[] AddressValidationRules
		{
			// Any non-null stored array, even an empty one, replaces the defaults rather than
			// adding to them.
			get => Object<ValidationRule[]>(nameof(AddressValidationRules)) ?? DefaultAddressValidationRules;
			set => SetObject(nameof(AddressValidationRules), value);
		}

		/// <summary>
		/// This builds a new array on each read. ValidationRule matches case-insensitively, so
		/// "^JE" also rejects a postcode starting "je", and the unanchored "Gibraltar" rejects any
		/// town containing that word.
		/// </summary>
		private ValidationRule[] DefaultAddressValidationRules => new []
		{
			new ValidationRule(nameof(Address.Postcode), ValidationOperator.NotMatching, "^BF", "Unfortunately at the moment we cannot ship to BFPO addresses"),
			new ValidationRule(nameof(Address.Postcode), ValidationOperator.NotMatching, "^GX", "Unfortunately at the moment we cannot ship to Gibraltar"),
			new ValidationRule(nameof(Address.Postcode), ValidationOperator.NotMatching, "^JE", "Unfortunately at the moment we cannot ship to Jersey"),
			new ValidationRule(nameof(Address.Postcode), ValidationOperator.NotMatching, "^GY", "Unfortunately at the moment we cannot ship to Guernsey"),
			new ValidationRule(nameof(Address.TownCity), ValidationOperator.NotMatching, "Gibraltar", "Unfortunately at the moment we cannot ship to Gibraltar"),
		};

		public System.TimeSpan SendDispatchNotesCutoffTime
		{
			get
			{
				// For example, stored "17:30" parses to 17 hours 30 minutes, while unparseable
				// text falls back to midnight.
				if (System.TimeSpan.TryParse(SendDispatchNotesCutoffTimeString, out var time))
				{
					return time;
				}
				return new System.TimeSpan(0, 0, 0);
			}
			// Only hours and minutes are kept, so seconds and whole days are dropped; for example,
			// 1.02:30:15 is stored as "02:30".
			set => Set(nameof(SendDispatchNotesCutoffTime), value.ToString("hh\\:mm"));
		}

		/// <summary>
		/// This reads the same key the setter writes and defaults to "00:00".
		/// </summary>
		public string SendDispatchNotesCutoffTimeString => Get(nameof(SendDispatchNotesCutoffTime), "00:00");
	}
}

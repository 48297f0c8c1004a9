using System;

namespace PelneTix.RalviLio.Core.ExtensionMethods
{
	public static class UriBuilderExtensions
	{
		public static UriBuilder OmitDefaultPort(this UriBuilder builder)
		{
			// The port is reset only when it is the default one for the scheme, so ToString leaves
			// out ":80" or ":443".
			if (builder.Uri.IsDefaultPort)
			{
				// This causes the UriBuilder to think no port is set
				builder.Port = -1;
			}

			return builder;
		}
	}
}

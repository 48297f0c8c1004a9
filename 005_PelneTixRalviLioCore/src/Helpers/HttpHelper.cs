using PelneTix.RalviLio.Core.Facades;
using PelneTix.RalviLio.Core.Net;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Collections.Concurrent;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using Newtonsoft.Json;

namespace PelneTix.RalviLio.Core.Helpers
{
	/// <summary>
	/// Contains a set of methods for working with HTTP and the current user url
	/// </summary>
	public static class HttpHelper
	{
		#region Url

		/// <summary>
		/// Returns a codified url based on the actual request and path
		/// </summary>
		/// <param name="path">Path to process</param>
		public static string Url(string path = null)
		{
			// Outside a request, the configured BaseUrl is used. Only its scheme, host and port
			// carry into the result.
			return Url(HttpContext.Current?.Request?.Url ?? new Uri(Config.BaseUrl), path);
		}

		/// <summary>
		/// Returns a codified url based on the actual request and path
		/// </summary>
		/// <param name="baseUrl">The base url to generate a URL within</param>
		/// <param name="path">Path to process</param>
		public static string Url(string baseUrl, string path)
		{
			return Url(new Uri(baseUrl), path);
		}

		/// <summary>
		/// Returns a url based on the given uri and path
		/// </summary>
		/// <param name="uri">The uri to generate the url from</param>
		/// <param name="path">Path to process</param>
		public static string Url(Uri uri, string path = "")
		{
			return (uri.Scheme == Uri.UriSchemeHttps ? "https://" : "http://") + uri.Host + (((uri.Port == 80 || uri.Port == 443) ? "" : ":" + uri.Port) + "/" + (path ?? "").TrimStart('/')).TrimEnd('/');
		}

		/// <summary>
		/// Returns a codified url based on the actual request and path and query string
		/// </summary>
		/// <param name="path">Path to process</param>
		/// <param name="qs">The query string to use</param>
		/// <returns></returns>
		public static string Url(string path, NameValueCollection qs)
		{
			// Only qs is appended; the current request's own query string is not carried over.
			string qsSection = Url(path);
			// The collection ParseQueryString gives URL-encodes the pairs in its ToString
			var query = HttpUtility.ParseQueryString(string.Empty);
			// A null qs throws ArgumentNullException.
			query.Add(qs);
			var queryString = query.ToString();
			return qsSection + (string.IsNullOrEmpty(queryString) ? "" : "?" + queryString);
		}

		/// <summary>
		/// Returns a codified url based on the actual request
		/// </summary>
		public static string CurrentUrl
		{
			get
			{
				// Outside a request the path is null, which yields the root of BaseUrl.
				return Url(CurrentPath);
			}
		}

		/// <summary>
		/// Returns the current path
		/// </summary>
		public static string CurrentPath
		{
			get
			{
				return HttpContext.Current?.Request?.Path;
			}
		}

		/// <summary>
		/// Returns the current path and query string
		/// </summary>
		public static string CurrentPathAndQuery
		{
			get
			{
				return HttpContext.Current?.Request?.Url?.PathAndQuery;
			}
		}

		#endregion

		#region Get URL Content

		/// <summary>
		/// Returns the content of a remote url as a string
		/// </summary>
		/// <param name="url">The url to download</param>
		public static string GetURLContent(string url)
		{
			return GetURLContent(url, new Dictionary<string, string>(), new Dictionary<string, string>());
		}

		/// <summary>
		/// Returns the content of a remote url as a string
		/// </summary>
		/// <param name="url">The url to download</param>
		/// <param name="headers">Request headers to add to web request</param>
		public static string GetURLContent(string url, Dictionary<string, string> headers)
		{
			return GetURLContent(url, headers, new Dictionary<string, string>());
		}

		/// <summary>
		/// Returns the content of a remote url as a string
		/// </summary>
		/// <param name="url">The url to download</param>
		/// <param name="querystringElements">The querystring elements for the request</param>
		/// <param name="headers">Request headers to add to web request</param>
		public static string GetURLContent(string url, Dictionary<string, string> headers, Dictionary<string, string> querystringElements)
		{
			try
			{
				var qs = "";
				bool isFirst = true;
				// The first element always starts with "?", so url must not already contain a
				// query string.
				foreach (var element in querystringElements) // Querystring elements
				{
					qs += (isFirst ? "?" : "&") + HttpUtility.UrlEncode(element.Key) + "=" + HttpUtility.UrlEncode(element.Value);
					isFirst = false;
				}
				// 300000 ms is five minutes.
				using (TimeoutWebClient client = new TimeoutWebClient
				{
					Timeout = 300000
				})
				{
					foreach (var header in headers)
					{
						client.Headers.Add(header.Key, header.Value);
					}
					client.Encoding = UTF8Encoding.UTF8;
					return client.DownloadString(url + qs);
				}
			}
			catch (Exception ex)
			{
				// Failures come back as content rather than an exception, so callers must
				// recognise the ERROR text.
				return "<ERROR>Can't Find Remote URL " + url + " : " + ex.Message + "</ERROR>";
			}
		}

		#endregion

		#region Post to a URL

		/// <summary>
		/// Posts data to a page
		/// </summary>
		/// <param name="url">The url to post to</param>
		/// <param name="nvc">The name values to be posted</param>
		public static string PostData(string url, NameValueCollection nvc)
		{
			try
			{
				// This sets TLS 1.2 for the whole process, not just this request.
				System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

				TimeoutWebClient client = new TimeoutWebClient();
				client.Timeout = 300000; //5 mins
				using (client)
				{
					client.Encoding = UTF8Encoding.UTF8;
					return Encoding.UTF8.GetString(client.UploadValues(url, nvc));
				}
			}
			catch (Exception exc)
			{
				// Failures come back as "Error: " text and are not thrown.
				return "Error: " + exc.Message;
			}
		}

		#endregion

		#region Misc

		/// <summary>
		/// Return the IP of the user, allowing for IP forwarding
		/// </summary>
		public static string GetUserIP()
		{
			// X-Real-IP takes precedence, then X-Forwarded-For, then REMOTE_ADDR. Without a
			// current HttpContext this throws.
			var result = System.Web.HttpContext.Current.Request.ServerVariables["REMOTE_ADDR"].ToString();
			if (System.Web.HttpContext.Current.Request.Headers["X-Real-IP"] != null)
				result = System.Web.HttpContext.Current.Request.Headers["X-Real-IP"].ToString();
			else if (System.Web.HttpContext.Current.Request.Headers["X-Forwarded-For"] != null)
				result = System.Web.HttpContext.Current.Request.Headers["X-Forwarded-For"].ToString();

			// In some cases there may be multiple IPs separated by a comma
			if (result.Contains(","))
			{
				result = result.Split(',')
					.Select(x => x?.Trim())
					.Where(x => !string.IsNullOrEmpty(x) && !string.Equals(x, "unknown", StringComparison.OrdinalIgnoreCase))
					.FirstOrDefault() ?? "127.0.0.1";
			}

			// The IPv6 loopback is reported as the IPv4 loopback.
			return result == "::1" ? "127.0.0.1" : result;
		}

		/// <summary>
		/// Posts to an endpoint using the required credential to communicate via TLS Auth, currently designed for Apple Pay API for certificate delivery
		/// </summary>
		public static string PostWithTLSAuth(string url, string certificatePath, string certificatePassword, object requestBody)
		{
			// Both settings are process-wide for ServicePointManager.
			System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
			System.Net.ServicePointManager.Expect100Continue = true;

			var webRequestHandler = new WebRequestHandler();

			// The client certificate comes from the LocalMachine My store, matched by the
			// ApplePayMerchantCertificateThumbprint setting.
			var certificate = GetCertificate(Config.Get("ApplePayMerchantCertificateThumbprint"));
			webRequestHandler.ClientCertificates.Add(certificate);
			webRequestHandler.ContinueTimeout = new TimeSpan(0, 1, 0);
			webRequestHandler.ReadWriteTimeout = 60000;
			using (var client = new HttpClient(webRequestHandler))
			{
				try
				{
					client.Timeout = new TimeSpan(0, 5, 0);

					using (var content = new StringContent(JsonConvert.SerializeObject(requestBody), Encoding.UTF8, "application/json"))
					using (var response = Task.Run(async () => await client.PostAsync(url, content)).Result)
					{
						return Task.Run(async () => await response.Content.ReadAsStringAsync()).Result;
					}
				}
				catch (Exception exc)
				{
					return "Error: " + JsonConvert.SerializeObject(requestBody) + exc.StackTrace;
				}
			}
		}

		/// <summary>
		/// Returns a X509 certificate
		/// </summary>
		public static X509Certificate2 GetCertificate(string thumbprint)
		{
			X509Certificate2 certificate = null;
			var certStore = new X509Store(StoreName.My, StoreLocation.LocalMachine);
			certStore.Open(OpenFlags.ReadOnly);
			try
			{
				// validOnly is false, so expired or untrusted certificates still match. No match
				// makes [0] throw, and that is rewrapped below.
				certificate = certStore.Certificates.Find(X509FindType.FindByThumbprint, thumbprint, false)[0];
			}
			catch (Exception exc)
			{
				throw new Exception("An error occurred when loading the merchant certificate.", exc);
			}
			finally
			{
				// The store is closed on success and on failure.
				certStore.Close();
			}

			return certificate;
		}

		/// <summary>
		///	Returns whether the domain is valid, which currently is always the case
		/// </summary>
		public static bool DomainIsValid(string domain)
		{
			return true;
		}
		#endregion
	}
}

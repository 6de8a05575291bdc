/*
 * Exposes HttpClient under this name with no added members or behavior.
 */
using System.Net.Http;

namespace CommonLib.Http
{
	public class WebClient : HttpClient { }
}

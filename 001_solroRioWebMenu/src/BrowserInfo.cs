/*
 * Detects the requesting browser for a control's page from ASP.NET browser capabilities, the
 * platform string and the raw user agent, and records the result in public flags and version
 * numbers. The constructor's defaults describe Internet Explorer 6.0. DetectBrowser then
 * overwrites them, and IsDetected becomes true only if every step finishes.
 */
using System;
using System.Globalization;
using System.Web;
using System.Web.UI;

namespace solroRio.WebMenu
{
	/// <summary>
	/// Holds the browser features detected from the current request.
	/// </summary>
	internal class BrowserInfo
	{
		internal bool IsFirefox;
		internal bool IsIE;
		internal bool IsMac;
		internal bool IsNetscape;
		internal bool IsOpera;
		internal bool IsDetected;
		internal bool IsSafari;
		internal int MajorVersion;
		internal int MinorVersion;
		internal int NetscapeVersion;

		/// <summary>
		/// These defaults stay in effect whenever detection returns early or is never run, so
		/// callers then see IE 6.0.
		/// </summary>
		internal BrowserInfo()
		{
			IsIE = true;
			IsNetscape = false;
			IsFirefox = false;
			IsMac = false;
			IsSafari = false;
			NetscapeVersion = 0;
			MajorVersion = 6;
			MinorVersion = 0;
			IsOpera = false;
			IsDetected = false;
		}

		/// <summary>
		/// Returns without setting IsDetected when there is no page, no browser capabilities or no
		/// user agent, or when an HttpException is caught. Fields assigned before that point keep
		/// their new values.
		/// </summary>
		internal void DetectBrowser(Control control)
		{
			Page page = control.Page;
			if (page == null)
				return;

			try
			{
				HttpBrowserCapabilities browser = page.Request == null ? null : page.Request.Browser;
				if (browser == null)
					return;

				bool checkSafari = false;
				MajorVersion = browser.MajorVersion;
				MinorVersion = (int)browser.MinorVersion;

				string name = browser.Browser;
				// Name checks are case-sensitive and the first match wins. A name that matches
				// none of them clears IsIE and asks for the later Safari test.
				if (name.IndexOf("Opera") >= 0)
				{
					IsOpera = true;
					IsIE = false;
				}
				else if (name.IndexOf("IE") >= 0)
				{
					IsIE = true;
				}
				else if (name.IndexOf("Netscape") >= 0)
				{
					IsNetscape = true;
					IsIE = false;
				}
				else if (name.IndexOf("Firefox") >= 0)
				{
					IsFirefox = true;
					IsIE = false;
				}
				else
				{
					checkSafari = true;
					IsIE = false;
				}

				string platform = browser.Platform;
				if (platform != null)
				{
					platform = platform.ToLower(CultureInfo.InvariantCulture);
					if (platform.IndexOf("mac") >= 0)
					{
						checkSafari = true;
						IsMac = true;
					}
					else if (!IsOpera && platform.IndexOf("winxp") < 0 && platform.IndexOf("winnt") >= 0)
					{
						platform = null;
					}
				}

				string userAgent = page.Request.UserAgent;
				if (userAgent == null)
					return;

				if (!IsFirefox && userAgent.IndexOf("Firefox") >= 0)
				{
					IsFirefox = true;
				}

				if (platform == null || checkSafari)
				{
					IsSafari = userAgent.IndexOf("Safari") >= 0;
				}

				if (IsNetscape)
				{
					// "Netscape6/" is 10 characters, so index + 12 skips the "6." that follows.
					// For example, "Netscape6/6.2" gives 60 + 2 = 62. A '0' digit is not counted.
					int index = userAgent.IndexOf("Netscape6/");
					char digit;
					if (index > 0)
					{
						NetscapeVersion = 60;
						if (userAgent.Length > index + 12)
						{
							digit = userAgent[index + 12];
							if (digit > '0' && digit <= '9')
							{
								NetscapeVersion += digit - '0';
							}
						}
					}
					else
					{
						// For "Netscape/7.1", the major digit is at index + 9 and the minor digit
						// is at index + 11, after the dot, giving 70 + 1 = 71. A match at position
						// 0 is ignored.
						index = userAgent.IndexOf("Netscape/");
						if (index > 0 && userAgent.Length > index + 9)
						{
							digit = userAgent[index + 9];
							if (digit > '0' && digit <= '9')
							{
								NetscapeVersion = 10 * (digit - '0');
								if (userAgent.Length > index + 11)
								{
									digit = userAgent[index + 11];
									if (digit > '0' && digit <= '9')
									{
										NetscapeVersion += digit - '0';
									}
								}
							}
						}
					}
				}

				IsDetected = true;
			}
			catch (HttpException)
			{
			}
		}
	}
}

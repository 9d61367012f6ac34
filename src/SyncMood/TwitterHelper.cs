using System;
using System.Configuration;
using System.Net;
using System.Reflection;
using System.Xml;
using log4net;

namespace SyncMood
{
    /// <summary>
    /// Reads the newest post of a user from the user timeline of Twitter's REST API (XML); the
    /// API's base address is the appSetting TwitterApiBaseAddress.
    /// </summary>
    public class TwitterHelper : ITwitterHelper
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Throws <see cref="InvalidTwitterNameException"/> for a blank or unknown user name.
        /// </summary>
        public string GetTweet(string username)
        {
            if (string.IsNullOrWhiteSpace(username))
            {
                throw new InvalidTwitterNameException("Twitter user name is empty.");
            }

            string url = ConfigurationManager.AppSettings["TwitterApiBaseAddress"]
                         + "statuses/user_timeline.xml?screen_name=" + Uri.EscapeDataString(username);
            log.DebugFormat("Reading user timeline: {0}", url);

            var timeline = new XmlDocument();
            try
            {
                using (var client = new WebClient())
                using (var stream = client.OpenRead(url))
                {
                    timeline.Load(stream);
                }
            }
            catch (WebException ex)
            {
                var response = ex.Response as HttpWebResponse;
                if (response != null && response.StatusCode == HttpStatusCode.NotFound)
                {
                    throw new InvalidTwitterNameException("Unknown Twitter user: " + username, ex);
                }

                throw;
            }

            // Statuses come newest first.
            XmlNode text = timeline.SelectSingleNode("/statuses/status/text");
            if (text == null)
            {
                throw new ApplicationException("No post found for Twitter user " + username);
            }

            return text.InnerText;
        }
    }
}

using System;
using System.Activities;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace Galtarix.OmniPageCSDK.IproPlus.JobDesign.BuiltIn
{
    /// <summary>
    /// Executes jobs on the OCR service: a job's request XML is posted to the endpoint of its
    /// launcher's connection, and the service's reply, an OPServiceMessage, goes to Job.Evaluate
    /// on the thread that launched the job.
    /// </summary>
    internal static class Launcher
    {
        static readonly Dictionary<Job, WebRequest> requests = new Dictionary<Job, WebRequest>();

        static (string endpoint, string username, string securepassword, string domain, bool passwordvalid) Connection(Job job)
        {
            if (job.JobLauncher == JOBLAUNCHER.OmniPageServiceV3)
                return (job.OmniPageServiceV3EndPoint, job.OmniPageServiceV3UserName, job.OmniPageServiceV3SecurePassword, job.OmniPageServiceV3Domain, job.OmniPageServiceV3PasswordValid);
            return (job.OmniPageServiceEndPoint, job.OmniPageServiceUserName, job.OmniPageServiceSecurePassword, job.OmniPageServiceDomain, job.OmniPageServicePasswordValid);
        }

        /// <summary>
        /// Validates the job's connection: an http or https endpoint, and a password that decrypts.
        /// </summary>
        internal static void AddMetaData(Job job, NativeActivityMetadata metadata)
        {
            var connection = Connection(job);
            Uri uri;
            if (string.IsNullOrEmpty(connection.endpoint))
                metadata.AddValidationError("EndPoint is required.");
            else if (!Uri.TryCreate(connection.endpoint, UriKind.Absolute, out uri) || (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps))
                metadata.AddValidationError("EndPoint must be an http or https address.");
            if (!connection.passwordvalid)
                metadata.AddValidationError("Password needs to be reset.");
        }

        /// <summary>
        /// Sends the job to the service. Until the reply is evaluated (or the launch cancelled)
        /// the job's state is VALID_REFRESH.
        /// </summary>
        internal static void Launch(Job job)
        {
            if (job.JobState != JOBSTATE.VALID)
                throw new InvalidOperationException("Only a valid job that is not running can be launched.");
            var connection = Connection(job);
            string xml = job.InputXMLText;
            job.CleanErrors();
            XDocument document = XDocument.Parse(xml);
            job.jobitems = document.Descendants("JobItem").Select(element => (string)element.Attribute("id")).ToList();
            // The text declares the encoding of its writer (utf-16); the body is sent in it.
            Encoding encoding = Encoding.GetEncoding(document.Declaration.Encoding);

            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(connection.endpoint);
            request.Method = "POST";
            request.ContentType = "text/xml; charset=" + encoding.WebName;
            if (!string.IsNullOrEmpty(connection.username))
            {
                string password = string.IsNullOrEmpty(connection.securepassword) ? "" : PasswordConverter.Decrypt(connection.securepassword, true) as string;
                request.Credentials = new NetworkCredential(connection.username, password, connection.domain ?? "");
            }
            string messageid = Guid.NewGuid().ToString();
            request.Headers["MessageID"] = messageid;
            job.messageid = messageid;
            SynchronizationContext context = job.synchronizationcontext = SynchronizationContext.Current ?? new SynchronizationContext();
            lock (requests)
            {
                requests[job] = request;
            }
            job.JobState = JOBSTATE.VALID_REFRESH;
            ThreadPool.QueueUserWorkItem(delegate
            {
                OPServiceMessage message = Send(request, xml, encoding);
                context.Post(delegate
                {
                    lock (requests)
                    {
                        // A cancelled launch (or one that a later launch replaced) is not evaluated.
                        if (job.messageid != messageid)
                            return;
                        requests.Remove(job);
                        job.messageid = null;
                    }
                    job.JobState = JOBSTATE.VALID;
                    job.Evaluate(message);
                }, null);
            });
        }

        static OPServiceMessage Send(HttpWebRequest request, string xml, Encoding encoding)
        {
            try
            {
                byte[] body = encoding.GetPreamble().Concat(encoding.GetBytes(xml)).ToArray();
                using (Stream stream = request.GetRequestStream())
                {
                    stream.Write(body, 0, body.Length);
                }
                using (WebResponse response = request.GetResponse())
                using (Stream stream = response.GetResponseStream())
                {
                    return (OPServiceMessage)new XmlSerializer(typeof(OPServiceMessage)).Deserialize(stream);
                }
            }
            catch (Exception e) when (e is WebException || e is IOException || e is InvalidOperationException)
            {
                // Without a reply the failure is the job's start error.
                return new OPServiceMessage { StartError = e.HResult };
            }
        }

        /// <summary>
        /// Aborts the job's running launch; its reply is not evaluated.
        /// </summary>
        internal static void Cancel(Job job)
        {
            WebRequest request;
            lock (requests)
            {
                if (!requests.TryGetValue(job, out request))
                    return;
                requests.Remove(job);
                job.messageid = null;
            }
            request.Abort();
            job.JobState = JOBSTATE.VALID;
        }
    }
}

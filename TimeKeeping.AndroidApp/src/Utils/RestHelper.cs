/*
 * Sends the app's HTTP requests to the server and adds a DeviceGuid header to each one. GET
 * requests and multipart uploads create a new HttpClient per call. JSON POST, PUT and the file
 * download use HttpWebRequest, with bodies written by WriteJsonPayload or inline. Failed responses
 * become System.Exception; for the checked calls, the inner exception carries the response body.
 */
using Newtonsoft.Json;
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using TimeKeeping.ModelsAndDTOs.Models;

namespace TimeKeeping.AndroidApp.Utils
{
    public class RestHelper
    {   
        /// <summary>
        /// Read on every request as the DeviceGuid header value, so it must be set before the first
        /// call.
        /// </summary>
        public string DeviceGuid { get; set; }
        public string Base64SharedKey { get; set; }
        public string Base64SharedIV { get; set; }

        public async Task<T> PerformGetOperation<T>(string completeURL)
        {
            using (var client = new HttpClient())
            {
                client.DefaultRequestHeaders.Add("DeviceGuid", DeviceGuid);
                HttpResponseMessage response = await client.GetAsync(completeURL);
                // The body is read before the status check so that error text can go into the
                // exception.
                var responseString = await response.Content.ReadAsStringAsync();

                if (response.IsSuccessStatusCode)
                {
                    return JsonConvert.DeserializeObject<T>(responseString);
                }
                else
                {
                    // This server message is rethrown as only its fixed prefix, with the trailing
                    // code dropped. Any other failure throws the whole body as the message.
                    if (responseString.Contains("There is no known user with the user authorization code: "))
                    {
                        throw new System.Exception("There is no known user with the user authorization code:");
                    }
                    else
                    {
                        throw new System.Exception(responseString);
                    }
                }
            }         
        }

        /// <summary>
        /// Synchronous: it blocks the calling thread until the response arrives. A null payload
        /// sends nothing and returns an empty string.
        /// </summary>
        public string PerformPostOperation(string completeURL, object payload)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(completeURL);
            request.ContentType = "application/json";
            request.Method = "POST";
            request.Headers.Add("DeviceGuid", DeviceGuid);

            string jsonResponse;
            if (payload != null)
            {
                WriteJsonPayload(payload, request);
                // An error status makes GetResponse throw a WebException, so only successful
                // responses are read here.
                WebResponse response = request.GetResponse();
                using (StreamReader sr = new StreamReader(response.GetResponseStream()))
                {
                    //Need to return this response 
                    jsonResponse = sr.ReadToEnd();
                }
            }
            else
            {
                return "";
            }
            

            return jsonResponse;
        }

        /// <summary>
        /// A null payload completes without sending anything.
        /// </summary>
        public async Task PerformPutOperation(string completeURL, object payload)
        {
            var request = (HttpWebRequest)WebRequest.Create(completeURL);
            request.ContentType = "application/json";
            request.Method = "PUT";
            request.Headers.Add("DeviceGuid", DeviceGuid);

            if (payload != null)
            {
                WriteJsonPayload(payload, request);

                using (WebResponse response = await request.GetResponseAsync())
                {
                    // Error statuses already throw from GetResponseAsync. This check then accepts
                    // only 200, so a 201 or 204 reply is also thrown as an error.
                    await CheckHttpWebResponse((HttpWebResponse)response, HttpMethod.Put.Method);
                }
            }
        }

     
        public async Task PerformMultiPartPostOperation(string completeURL, byte[] payload)
        {
            using (var client = new HttpClient())
            {
                client.DefaultRequestHeaders.Add("DeviceGuid", DeviceGuid);
                using (var content = new MultipartFormDataContent())
                {
                    var byteArrayContent = new ByteArrayContent(payload);

                    // The part is named "File" with file name "snapshot.jpg", and no content type
                    // is set on it.
                    content.Add(byteArrayContent, "File", "snapshot.jpg");

                    var response = await client.PostAsync(completeURL, content);
                    await CheckHttpResponseMessage(response, HttpMethod.Post.Method);
                }
            }
        }
        
        public async Task<T> PerformMultiPartPostOperationAndGetResult<T>(string completeURL, byte[] payload)
        {
            using (var client = new HttpClient())
            {
                client.DefaultRequestHeaders.Add("DeviceGuid", DeviceGuid);
                using (var content = new MultipartFormDataContent())
                {
                    var byteArrayContent = new ByteArrayContent(payload);

                    // The file name carries the local device time in yyyy_MM_dd_HH_mm_ss form, to
                    // the second.
                    content.Add(byteArrayContent, "File", "snapshot_"+ DateTime.Now.ToString("yyyy_MM_dd_HH_mm_ss") + ".jpg");

                    var response = await client.PostAsync(completeURL, content);

                    // Throws before deserializing, so T is parsed only from a successful body.
                    await CheckHttpResponseMessage(response, HttpMethod.Post.Method);

                    return JsonConvert.DeserializeObject<T>(await response.Content.ReadAsStringAsync());
                }
            }
        }

        /// <summary>
        /// Downloads an attachement from a server folder, returning a byte array containing the file
        /// </summary>
        /// <param name="completeURL">method signiture in services for downloading attachement</param>
        /// <param name="filePath">location on server where the attachement is stored</param>
        /// <returns></returns>
        public byte[] PerformDownload(string completeURL, string filePath)
        {
            // Fetches a file with a POST whose JSON body names the server-side path.
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(completeURL);
            request.Method = HttpMethod.Post.Method;
            request.ContentType = "application/json";
            request.Headers.Add("DeviceGuid", DeviceGuid);

            var mdl = new FilePathRequestModel { FilePath = filePath, WithAttachment=true };
            byte[] filedata = System.Text.Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(mdl));

            // Set before the request stream is opened, using the UTF-8 byte count rather than the
            // character count.
            request.ContentLength = filedata.Length;
            Stream stream = request.GetRequestStream();
            stream.Write(filedata, 0, filedata.Length);
            stream.Close();

            //now to download the data
            Stream serverData = request.GetResponse().GetResponseStream();

            using (var memoryStream = new MemoryStream())
            {
                // The whole file is buffered in memory before it is returned.
                serverData.CopyTo(memoryStream);
                return memoryStream.ToArray();
            }
        }

        private async Task CheckHttpResponseMessage(HttpResponseMessage response, string operationType)
        {
            if (!response.IsSuccessStatusCode)
            {
                var content = await response.Content.ReadAsStringAsync();

                // The message carries the method and status, e.g. "Unable to perform POST
                // operation - response status code is: NotFound". The body goes into
                // InnerException.
                throw new System.Exception("Unable to perform " + operationType + 
                    " operation - response status code is: " + response.StatusCode, new System.Exception(content));
            }
        }

        private void WritePayload(byte[] payload, HttpWebRequest request)
        {
            // Must be set before GetRequestStream. Closing the stream at the end of the using
            // block completes the body.
            request.ContentLength = payload.Length;

            using (Stream putStream = request.GetRequestStream())
            {
                putStream.Write(payload, 0, payload.Length);
            }
        }

        private void WriteJsonPayload(object payload, HttpWebRequest request)
        {
            var json = JsonConvert.SerializeObject(payload);
            var encoding = new UTF8Encoding();
            var bytes = encoding.GetBytes(json);

            WritePayload(bytes, request);
        }

        private async Task CheckHttpWebResponse(HttpWebResponse response, string operationType)
        {
            if (response.StatusCode != HttpStatusCode.OK)
            {
                var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8);
                var content = await reader.ReadToEndAsync();

                throw new System.Exception("Unable to perform " + operationType + 
                    " operation - response status code is: " + response.StatusCode, new System.Exception(content));
            }
        }
    }
}

/*
 * Posts JSON from a coroutine: the request runs on a thread-pool task while the coroutine yields
 * once per frame, then stores the response body in result or logs the failure. Read result only
 * after the coroutine ends; every instance shares one static HttpClient.
 */
using System;
using System.Collections;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;

namespace Dalsaza.Tool.Request
{
    /// <summary>
    /// -> ارسال درخواست به سرور.<- 
    /// </summary>
    public class Post
    {
        static readonly HttpClient client = new HttpClient();

        public string result;

        public IEnumerator Send(string _url, string _json, string _token)
        {
            var request = new HttpRequestMessage(HttpMethod.Post, _url)
            {
                Content = new StringContent(_json, Encoding.UTF8, "application/json")
            };
            // An empty token sends no Authorization header; any other value goes as a Bearer
            // token.
            if (_token != "")
                request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", _token);

            Task<string> task = Task.Run(async () => await (await client.SendAsync(request)).Content.ReadAsStringAsync());
            while (!task.IsCompleted)
                yield return null;

            if (task.IsFaulted)
                Debug.Log("Post " + _url + " : " + task.Exception.GetBaseException().Message);
            else
                result = task.Result;
        }
    }
}

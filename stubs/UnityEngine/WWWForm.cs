// Part of the stand-in for the Unity engine: WWWForm, and WWW posting a form over http:// as application/x-www-form-urlencoded.
using System.Collections.Generic;
using System.Net.Http;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value)
        {
            fields.Add(new KeyValuePair<string, string>(fieldName, value));
        }
    }

    public partial class WWW
    {
        public WWW(string url, WWWForm form)
        {
            this.url = url;
            task = Fetch(new HttpRequestMessage(HttpMethod.Post, Mapped(url)) { Content = new FormUrlEncodedContent(form.fields) }, cancel.Token);
        }
    }
}

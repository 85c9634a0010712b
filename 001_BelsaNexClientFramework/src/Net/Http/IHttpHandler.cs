/*
 * Accepts HTTP request data into a queue; implementers are IDisposable and need disposing.
 */
using System;
using BelsaNex.ClientFramework.Net.Common;
using BelsaNex.ClientFramework.Net.Http.Common;

namespace BelsaNex.ClientFramework.Net.Http
{
    public interface IHttpHandler : IDisposable
    {
        void QueueHttpRequest(HttpRequestData requestData);
    }
}

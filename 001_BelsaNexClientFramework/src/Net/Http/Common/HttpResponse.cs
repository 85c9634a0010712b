/*
 * Result of an HTTP request: a NetworkResult plus either response bytes or an exception and
 * message, depending on which constructor is used. Error and Cancelled are shared static
 * instances, so changing their settable Result or Data affects every holder.
 */
using System;

namespace BelsaNex.ClientFramework.Net.Http.Common
{
	public class HttpResponse
	{
		public static readonly HttpResponse Error = new HttpResponse(NetworkResult.Error);
		public static readonly HttpResponse Cancelled = new HttpResponse(NetworkResult.Cancelled);

		private Exception exception;
		public Exception Exception
		{
			set { exception = value; }
		}

		private string message;
		public string Message
		{
			set { message = value; }
		}

		public NetworkResult Result { get; set; }

		public byte[] Data { get; set; }


		public HttpResponse(NetworkResult result)
		{
			Result = result;
			Exception = null;
			Message = null;
			Data = null;
		}

		public HttpResponse(NetworkResult result, byte[] data)
		{
			Result = result;
			Exception = null;
			Message = null;
			Data = data;
		}

		/// <summary>
		/// Failure form: it carries no data, only the exception and message.
		/// </summary>
		public HttpResponse(NetworkResult result, Exception exception, string message)
		{
			Result = result;
			Exception = exception;
			Message = message;
			Data = null;
		}
	}
}

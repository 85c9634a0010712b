/*
 * Parses the envelope of a server JSON reply. The type field decides success, the error field
 * gives the error code, debug.message is read only when there is an error, and time is read as a
 * long. All parsed values are read-only once the constructor finishes.
 */
using System;
using LitJson;
using BelsaNex.ClientFramework.Net.Common;
using BelsaNex.ClientFramework.Utils;
using BelsaNex.ClientFramework.Log;

namespace BelsaNex.ClientFramework.Net.Response
{
	public class JsonResponse
	{
		public static readonly String SuccessResponse = "success";
		public static readonly String ErrorResponse = "error";

		public static JsonPath ErrorMessagePath = new JsonPath(new String[] {"debug", "message"});

		public readonly bool success = true;
		public readonly Error error;
		public readonly String errorMessage;
		public readonly long time;

		public JsonResponse(JsonData data)
		{
			String typeResponse = data.Get("type").GetString();

			// A null type string counts as a failure instead of throwing.
			success = typeResponse != null && typeResponse.Equals(SuccessResponse);
			// GetError reads success, so success must be set first; a success reply always gets
			// Error.None.
			error = GetError(data);
			if(error != Error.None)
			{
				errorMessage = GetDebugErrorMessage(data);	
			}
			time = data.Get("time").GetLong();
		}

		private Error GetError(JsonData jsonData)
		{
			if (success)
			{
				return Error.None;
			}

			// A failure with an error code is mapped through ErrorUtils.GetError. A failure
			// without one still yields Error.None, which leaves success false, error None and
			// errorMessage unset.
			JsonData errorObject = jsonData.Get("error");
			if (errorObject != null)
			{
				return ErrorUtils.GetError(errorObject.GetInt());
			}
			else
			{
				if (jsonData.Get("version") == null)
				{
					// if we see an error reply with no version or error, this is something completely unrecoverable
					FrameworkLogger.Error("Failure happened without error code: " + jsonData.ToJson());
				}
				return Error.None;
			}
		}

		private String GetDebugErrorMessage(JsonData jsonData)
		{
			if (jsonData == null)
			{
				return null;
			}

			JsonData messageObject = ErrorMessagePath.Get(jsonData);
			// Only a string value is returned; e.g. {"debug":{"message":42}} gives null.
			if (messageObject == null || !messageObject.IsString)
			{
				return null;
			}

			return (String)messageObject;
		}
	}
}

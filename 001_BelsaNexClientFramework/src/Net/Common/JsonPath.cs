/*
 * Walks a fixed sequence of object keys down a JsonData tree and returns null as soon as a key is
 * missing; ResultPath reaches data.result.
 */
using System;
using LitJson;

namespace BelsaNex.ClientFramework.Net.Common
{
	public class JsonPath
	{
		public static readonly JsonPath ResultPath = new JsonPath(new string[] {"data", "result"});

		private readonly string[] path;

		public JsonPath(params string[] path)
		{
			this.path = path;

			// The exception aborts construction, so no instance holding a null path is ever
			// returned.
			if(path == null) throw new ArgumentNullException("Path should not be null.");

			for (int i = 0; i < path.Length; i++)
			{
				string pathString = path[i];
				if (pathString == null || pathString.Length == 0) throw new ArgumentException("Invalid path");
			}
		}

		public JsonData Get(JsonData rootObject)
		{
			JsonData currentObject = rootObject;
			for (int i = 0; i < path.Length; i++)
			{
				string targetKey = path[i];
				currentObject = currentObject.Get(targetKey);
				// A missing key ends the walk early; e.g. ResultPath applied to {"data":{}} yields
				// null.
				if (currentObject == null) return null;
			}
			
			return currentObject;
		}
	}
}

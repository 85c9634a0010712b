using LitJson;

namespace BelsaNex.ClientUnity.Data
{
	public static class JsonGameMoldExtensions
	{
		/// <summary>
		/// Each element of a JSON array parsed into a new T; null when the data is not an array.
		/// </summary>
		public static T[] ParseBaseObjectArray<T>(this JsonData array, MoldManager moldManager, bool isMold) where T : JsonGameMold, new()
		{
			if(array == null || !array.IsArray)
			{
				return null;
			}

			var result = new T[array.Count];
			for(int i = 0; i < result.Length; i++)
			{
				result[i] = new T();
				result[i].Parse(moldManager, array[i], isMold);
			}

			return result;
		}
	}
}

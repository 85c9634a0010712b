/*
 * Stores a notification's payload as parallel key and value arrays with case-insensitive key
 * lookup, together with its sent time, id and read flag. The static parsers build instances from
 * JSON. ParseNotifications walks an array and calls ParseNotification on each element, leaving out
 * elements that throw, and can sort the result. ParseChatNotification copies every top-level JSON
 * field as text. The indexers and GetData search the keys in order, so the first match wins when
 * keys are duplicated.
 */
using System;
using System.Collections.Generic;
using System.Text;
using BelsaNex.ClientFramework.Log;
using BelsaNex.ClientFramework.Utils;
using BelsaNex.ClientUnity.Net.Notifications;
using LitJson;

namespace BelsaNex.ClientUnity.Data
{
	public class Notification : GameData, INotification
	{
		/// <summary>
		/// Both arrays start empty, so Count and lookups work before SetData runs. keys[i] pairs
		/// with values[i].
		/// </summary>
		public string[] keys = new string[0];
		public string[] values = new string[0];

		public long SentTime { get; set; }
		public long Id { get; set; }
		public bool Read { get; set; }

		public Notification(string type, string subtype) : base(type, subtype)
		{
		}

		public string this[string key]
		{
			get
			{
				return GetData(key);
			}
			// The setter only replaces the value of an existing key, at the first case-insensitive
			// match. A null key or an unknown key changes nothing, and no new entry is ever added.
			set
			{
				if(key == null)
				{
					return;
				}

				for(int count = keys.Length, i = 0; i < count; i++)
				{
					var currentKey = keys[i];
					if(key.Equals(currentKey, StringComparison.OrdinalIgnoreCase))
					{
						values[i] = value;
						return;
					}
				}
			}
		}

		/// <summary>
		/// Returns the key at a position, not its value, and throws IndexOutOfRangeException
		/// outside the range 0 to Count-1.
		/// </summary>
		public string this[int index]
		{
			get
			{
				if(index < 0 || index >= keys.Length)
				{
					throw new IndexOutOfRangeException("Keys index is out of range: " + index + " length: " + keys.Length);
				}

				return keys[index];
			}
		}

		public int Count()
		{
			return keys.Length;
		}

		public string GetData(string key)
		{
			if(key == null)
			{
				return null;
			}

			for(int count = keys.Length, i = 0; i < count; i++)
			{
				var currentKey = keys[i];
				if(key.Equals(currentKey, StringComparison.OrdinalIgnoreCase))
				{
					return values[i];
				}
			}

			return null;
		}

		/// <summary>
		/// The arrays are stored before the checks run, so null arrays or arrays of different
		/// lengths are kept and only logged.
		/// </summary>
		public void SetData(string[] keys, string[] values)
		{
			this.keys = keys;
			this.values = values;

			if(keys == null || values == null)
			{
				LogUtils.LogWarning("Unable to set data");
				return;
			}

			if(keys.Length != values.Length)
			{
				LogUtils.LogError("Keys array did not match values array: " + keys.Length + ", " + values.Length);
			}
		}

		private int CompareNotificationSentTime(Notification a, Notification b)
		{
			return b.SentTime.CompareTo(a.SentTime);
		}

		public void PrintNotificationData()
		{
			var builder = new StringBuilder();
			for(int i = 0; i < keys.Length; i++)
			{
				var key = keys[i];
				var value = values[i];

				builder.Append(key);
				builder.Append(": ");
				builder.AppendLine(value);
			}

			FrameworkLogger.Log(builder.ToString());
		}

		public static List<Notification> ParseNotifications(JsonData arrayData, bool sort = false)
		{
			// Returns null, not an empty list, when the input is missing or is not an array.
			if(arrayData == null || !arrayData.IsArray)
			{
				return null;
			}

			var count = arrayData.Count;
			var notifications = new List<Notification>(count);
			for(int i = 0; i < count; i++)
			{
				// A failing element is logged and left out, so the list can be shorter than the
				// JSON array.
				try
				{
					var notification = ParseNotification(arrayData[i]);
					notifications.Add(notification);
				}
				catch(Exception ex)
				{
					LogUtils.LogException(ex);
				}
			}

			if(sort)
			{
				// Sorts ascending by SentTime, oldest first, and breaks ties by Id. For example,
				// (time 5, id 9), (3, 1), (5, 2) sort as (3, 1), (5, 2), (5, 9).
				notifications.Sort((a, b) =>
				{
					if(a.SentTime == b.SentTime)
					{
						return a.Id.CompareTo(b.Id);
					}

					return a.SentTime.CompareTo(b.SentTime);
				});
			}

			return notifications;
		}

		public static Notification ParseChatNotification(JsonData data)
		{
			var notification = new Notification("notification", "notification");
			// Id is read from "id", and the same field is also stored as a key/value string below.
			// SentTime and Read keep their defaults.
			notification.Id = data.Get("id").GetLong();

			var count = data.Count;
			var keys = new string[count];
			var values = new string[count];
			var index = 0;
			foreach(string key in data.Keys)
			{
				keys[index] = key;
				values[index] = data[key].ToString();
				index++;
			}

			notification.SetData(keys, values);

			return notification;
		}

		public static Notification ParseNotification(JsonData data)
		{
			// A missing subtype is logged, but parsing continues and builds the notification with
			// a null subtype.
			var subtype = data.Get("subtype").GetString(true);
			if(subtype == null)
			{
				if(data != null)
				{
					LogUtils.LogError("Unable to find notification subtype [json=" + data.ToJson() + "]");
				}
				else
				{
					LogUtils.LogError("Unable to find notification subtype");
				}
			}

			var notification = new Notification("notification", subtype);
			notification.SentTime = data.Get("sent_ts").GetLong();
			notification.Read = data.Get("read").GetBoolean();
			notification.Id = data.Get("id").GetLong();

			var dataArray = data.Get("data");
			// Without a "data" array, SetData is never called and the arrays stay empty.
			if(dataArray != null && dataArray.IsArray)
			{
				var count = dataArray.Count;
				var keys = new string[count];
				var values = new string[count];
				for(int i = 0; i < count; i++)
				{
					var entry = dataArray[i];
					// Each element is expected to be an object whose "key" and "value" entries are
					// cast to string.
					keys[i] = (string)entry["key"];
					values[i] = (string)entry["value"];
				}

				notification.SetData(keys, values);
			}

			return notification;
		}
	}
}

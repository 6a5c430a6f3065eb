///--------
/// File: Assets/Scripts/RestKit/WebServices.cs
/// Summary: Calls to the game server
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using RestKitData;

namespace RestKitAPI
{
	/// <summary>
	/// Calls to the game server at the address of the game's config. The calls run off the game loop,
	/// one after the other in the order they were asked, and their answers are handed back to the
	/// game loop in Update. Scores travel as the server keeps them: negated hundredths of a second.
	/// </summary>
	public class WebServices : MonoBehaviour
	{
		#region Members
		private static WebServices instance;

		/// <summary>
		/// The server address, read from the config by InitWebServices.
		/// </summary>
		private string sServerUrl;

		/// <summary>
		/// The last call asked; the next one runs after it.
		/// </summary>
		private Task tLastCall = Task.CompletedTask;

		/// <summary>
		/// Answers waiting for the game loop.
		/// </summary>
		private Queue<Action> qAnswers = new Queue<Action>();
		#endregion

		#region Instance
		/// <summary>
		/// The first lookup is cached. A scene without a WebServices (TestSave) gets one.
		/// </summary>
		public static WebServices Instance
		{
			get
			{
				if (!instance)
				{
					instance = FindObjectOfType(typeof(WebServices)) as WebServices;
					if (!instance)
					{
						instance = new GameObject("WebServices").AddComponent<WebServices>();
					}
				}
				return instance;
			}
		}

		void OnEnable()
		{
			// Answers may come after the scene that asked was left.
			DontDestroyOnLoad(gameObject);
		}

		void Update()
		{
			lock (qAnswers)
			{
				while (qAnswers.Count > 0)
				{
					qAnswers.Dequeue()();
				}
			}
		}
		#endregion

		#region Calls
		/// <summary>
		/// Takes the server address from the config. TestSave loads the save without a config and
		/// makes no call.
		/// </summary>
		public void InitWebServices()
		{
			if (ConfigReader.config != null)
			{
				sServerUrl = ConfigReader.config["server"] as string;
			}
		}

		/// <summary>
		/// Sends the device saved by RegisterDevice.
		/// </summary>
		public void RegisterDevice()
		{
			Call("POST", "devices", SaveDataManager.DeviceInfos, null);
		}

		/// <summary>
		/// Sends the connected player and the ids of their friends, for the friends' ranking.
		/// </summary>
		public void RegisterPlayer(List<string> _lFriendIds)
		{
			ProfileFacebook profile = SaveDataManager.ProfileFacebook;
			Call("POST", "players", new { fbid = profile.fbid, firstName = profile.first_name, lastName = profile.last_name, friends = _lFriendIds }, null);
		}

		/// <summary>
		/// Sends the best time of a track. Scores are kept online for connected players only.
		/// </summary>
		public void UpdateHighScore(SaveDataManager.TrackResult _result)
		{
			if (SaveDataManager.ProfileFacebook == null)
			{
				return;
			}
			// 61.5 seconds travel as -6150, so a higher score is a better time.
			long lScore = -(long)Math.Round(_result.bestTime * 100.0);
			Call("POST", "scores", new { fbid = SaveDataManager.ProfileFacebook.fbid, trackId = _result.trackId, score = lScore }, null);
		}

		public void GetGeneralRanking(string _sTrackId)
		{
			Call("GET", "ranking/general?trackId=" + Uri.EscapeDataString(_sTrackId), null, delegate(object _answer)
			{
				SaveDataManager.FillGeneralRanking(_answer as List<object>, _sTrackId);
			});
		}

		public void GetFriendRanking(string _sTrackId)
		{
			Call("GET", "ranking/friends?trackId=" + Uri.EscapeDataString(_sTrackId) + "&fbid=" + Uri.EscapeDataString(SaveDataManager.ProfileFacebook.fbid), null, delegate(object _answer)
			{
				SaveDataManager.FillFriendRanking(_answer as List<object>, _sTrackId);
			});
		}

		public void GetUserRanking(string _sTrackId)
		{
			Call("GET", "ranking/user?trackId=" + Uri.EscapeDataString(_sTrackId) + "&fbid=" + Uri.EscapeDataString(SaveDataManager.ProfileFacebook.fbid), null, delegate(object _answer)
			{
				SaveDataManager.AddUserToGeneral(_answer as Dictionary<string, object>, _sTrackId);
			});
		}

		/// <summary>
		/// Hands _step to the game loop after the answers of every call asked before it.
		/// </summary>
		public void AfterCalls(Action _step)
		{
			tLastCall = tLastCall.ContinueWith(delegate(Task _previous)
			{
				lock (qAnswers)
				{
					qAnswers.Enqueue(_step);
				}
			});
		}

		/// <summary>
		/// Queues one call after the previous one. The answer, read as JSON, goes to _onAnswer on the
		/// game loop; a failed call is only logged.
		/// </summary>
		private void Call(string _sMethod, string _sPath, object _body, Action<object> _onAnswer)
		{
			string sUrl = sServerUrl + "/" + _sPath;
			string sBody = _body == null ? null : JsonSerializer.Serialize(_body, new JsonSerializerOptions { IncludeFields = true });
			tLastCall = tLastCall.ContinueWith(delegate(Task _previous)
			{
				RequestState state = new RequestState();
				string sAnswer = Send(state, _sMethod, sUrl, sBody);
				lock (qAnswers)
				{
					qAnswers.Enqueue(delegate
					{
						if (state.errorMessage != null)
						{
							Debug.Log("WebServices " + _sMethod + " " + sUrl + " failed::" + state.errorMessage);
						}
						else if (_onAnswer != null)
						{
							_onAnswer(ParseJson(sAnswer));
						}
					});
				}
			});
		}

		/// <summary>
		/// Runs off the game loop: sends the request and answers the text of the response, or null
		/// with the state's errorMessage set.
		/// </summary>
		private static string Send(RequestState _state, string _sMethod, string _sUrl, string _sBody)
		{
			try
			{
				_state.webRequest = WebRequest.Create(_sUrl);
				_state.webRequest.Method = _sMethod;
				// The server is on this machine: no proxy.
				_state.webRequest.Proxy = null;
				if (_sBody != null)
				{
					byte[] tBody = Encoding.UTF8.GetBytes(_sBody);
					_state.webRequest.ContentType = "application/json";
					using (Stream stream = _state.webRequest.GetRequestStream())
					{
						stream.Write(tBody, 0, tBody.Length);
					}
				}
				_state.webResponse = _state.webRequest.GetResponse();
				using (StreamReader reader = new StreamReader(_state.webResponse.GetResponseStream()))
				{
					return reader.ReadToEnd();
				}
			}
			catch (Exception e)
			{
				_state.errorMessage = e.Message;
				return null;
			}
		}
		#endregion

		#region JSON
		/// <summary>
		/// Reads JSON as the game's casts need it: whole numbers as long (others as double), arrays as
		/// List&lt;object&gt; and objects as Dictionary&lt;string, object&gt;.
		/// </summary>
		public static object ParseJson(string _sJson)
		{
			using (JsonDocument document = JsonDocument.Parse(_sJson))
			{
				return ToObject(document.RootElement);
			}
		}

		private static object ToObject(JsonElement _element)
		{
			switch (_element.ValueKind)
			{
			case JsonValueKind.Object:
				Dictionary<string, object> dObject = new Dictionary<string, object>();
				foreach (JsonProperty property in _element.EnumerateObject())
				{
					dObject[property.Name] = ToObject(property.Value);
				}
				return dObject;
			case JsonValueKind.Array:
				List<object> lArray = new List<object>();
				foreach (JsonElement item in _element.EnumerateArray())
				{
					lArray.Add(ToObject(item));
				}
				return lArray;
			case JsonValueKind.String:
				return _element.GetString();
			case JsonValueKind.Number:
				long lNumber;
				if (_element.TryGetInt64(out lNumber))
				{
					return lNumber;
				}
				return _element.GetDouble();
			case JsonValueKind.True:
				return true;
			case JsonValueKind.False:
				return false;
			}
			return null;
		}
		#endregion
	}
}

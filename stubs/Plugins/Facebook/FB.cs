// Stand-in for the Facebook SDK for Unity's FB class: one local user, friends and requests from settings.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace Facebook.Unity
{
	/// <summary>
	/// Signs in one local user whose ID, name and email come from the environment variables
	/// LOTTO_FB_USER_ID, LOTTO_FB_USER_NAME and LOTTO_FB_USER_EMAIL, and answers the Graph paths
	/// the game asks for from that user. The user's friends who play are LOTTO_FB_FRIENDS
	/// ("ID:First Last,..."), and the gift requests they sent are LOTTO_FB_REQUESTS
	/// ("REQUEST_ID:FRIEND_ID,...", a request of the chips gift each) until deleted. Callbacks run
	/// before the call returns.
	/// </summary>
	public static class FB
	{
		private const string PUBLIC_PROFILE = "public_profile";
		private const int DEFAULT_PICTURE_SIZE = 50;

		private static bool sz_IsInitialized;
		private static bool sz_IsLoggedIn;
		private static List<string> sz_GrantedPermissions = new List<string>();
		private static readonly List<string> sz_DeletedRequests = new List<string>();
		private static int sz_NextRequestID = 1;

		public static string GraphApiVersion { get; set; } = "v2.5";

		public static bool IsInitialized
		{
			get { return sz_IsInitialized; }
		}

		public static bool IsLoggedIn
		{
			get { return sz_IsLoggedIn; }
		}

		private static string UserID
		{
			get { return Setting("LOTTO_FB_USER_ID", "1000001"); }
		}

		private static string UserName
		{
			get { return Setting("LOTTO_FB_USER_NAME", "Local Player"); }
		}

		private static string UserEmail
		{
			get { return Setting("LOTTO_FB_USER_EMAIL", UserID + "@example.com"); }
		}

		/// <summary>
		/// Init finishes at once here and onInitComplete runs before Init returns, while
		/// onHideUnity and authResponse are ignored, so the game is never told Unity was hidden;
		/// the real SDK initializes asynchronously.
		/// </summary>
		public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null, string authResponse = null)
		{
			sz_IsInitialized = true;
			Debug.Log("[FB] Init, Graph API " + GraphApiVersion);
			if (onInitComplete != null)
			{
				onInitComplete();
			}
		}

		public static void ActivateApp()
		{
			CheckInit();
			Debug.Log("[FB] ActivateApp");
		}

		/// <summary>
		/// Grants the asked permissions, plus the public profile, to the local user.
		/// </summary>
		public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
		{
			CheckInit();
			// No login dialog opens. Every asked permission is granted and the user can neither
			// cancel nor decline, unlike the real SDK, where the user makes these choices in a
			// dialog.
			sz_GrantedPermissions = new List<string> { PUBLIC_PROFILE };
			if (permissions != null)
			{
				foreach (string permission in permissions)
				{
					if (!sz_GrantedPermissions.Contains(permission))
					{
						sz_GrantedPermissions.Add(permission);
					}
				}
			}
			sz_IsLoggedIn = true;

			string token = Guid.NewGuid().ToString("N");
			string raw = "{\"access_token\":" + Quote(token) + ",\"user_id\":" + Quote(UserID) + ",\"permissions\":" + Quote(string.Join(",", sz_GrantedPermissions.ToArray())) + "}";
			Debug.Log("[FB] LogIn as " + UserID + " with " + string.Join(",", sz_GrantedPermissions.ToArray()));
			Answer(callback, new FacebookResult { RawResult = raw });
		}

		public static void LogOut()
		{
			CheckInit();
			sz_IsLoggedIn = false;
			sz_GrantedPermissions = new List<string>();
			Debug.Log("[FB] LogOut");
		}

		/// <summary>
		/// Answers "/me" (or the user's ID) with the asked fields, "/me/permissions", "/me/friends",
		/// "/me/apprequests" and "/{user or friend}/picture"; DELETE deletes a request; other objects
		/// do not exist.
		/// </summary>
		public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null)
		{
			// Nothing goes over the network. Each path is answered from the environment settings,
			// while the real SDK sends a Graph API request and calls back when the reply arrives.
			CheckInit();
			Debug.Log("[FB] API " + method + " " + query);

			int queryStart = query.IndexOf('?');
			string[] path = (queryStart < 0 ? query : query.Substring(0, queryStart)).Trim('/').Split('/');
			Dictionary<string, string> args = ParseQuery(queryStart < 0 ? string.Empty : query.Substring(queryStart + 1));
			FacebookResult result = new FacebookResult();

			if (!sz_IsLoggedIn)
			{
				SetError(result, 2500, "An active access token must be used to query information about the current user.");
			}
			else if (method == HttpMethod.DELETE)
			{
				sz_DeletedRequests.Add(path[0]);
				result.RawResult = "{\"success\":true}";
			}
			else if (path.Length == 2 && path[1] == "picture" && Friends().ContainsKey(path[0]))
			{
				// The picture is a blank texture of the asked width and height (50 when a size is
				// missing or not positive), not the profile photo the real Graph API returns.
				result.Texture = new Texture2D(IntArg(args, "width"), IntArg(args, "height"));
				result.RawResult = string.Empty;
			}
			else if (path[0] != "me" && path[0] != UserID)
			{
				SetError(result, 803, "Some of the aliases you requested do not exist: " + path[0]);
			}
			else if (path.Length == 1)
			{
				result.RawResult = UserJson(args.ContainsKey("fields") ? args["fields"] : "id,name");
			}
			else if (path.Length == 2 && path[1] == "permissions")
			{
				List<string> entries = new List<string>();
				foreach (string permission in sz_GrantedPermissions)
				{
					entries.Add("{\"permission\":" + Quote(permission) + ",\"status\":\"granted\"}");
				}
				result.RawResult = "{\"data\":[" + string.Join(",", entries.ToArray()) + "]}";
			}
			else if (path.Length == 2 && path[1] == "friends")
			{
				List<string> entries = new List<string>();
				foreach (KeyValuePair<string, string> friend in Friends())
				{
					int space = friend.Value.IndexOf(' ');
					entries.Add("{\"id\":" + Quote(friend.Key) + ",\"first_name\":" + Quote(space < 0 ? friend.Value : friend.Value.Substring(0, space)) + ",\"last_name\":" + Quote(space < 0 ? string.Empty : friend.Value.Substring(space + 1)) + "}");
				}
				result.RawResult = "{\"data\":[" + string.Join(",", entries.ToArray()) + "]}";
			}
			else if (path.Length == 2 && path[1] == "apprequests")
			{
				List<string> entries = new List<string>();
				Dictionary<string, string> friends = Friends();
				foreach (string entry in Setting("LOTTO_FB_REQUESTS", string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
				{
					string[] parts = entry.Split(':');
					string requestID = parts[0].Trim() + "_" + UserID;
					string from = parts.Length > 1 ? parts[1].Trim() : string.Empty;
					if (!sz_DeletedRequests.Contains(requestID))
					{
						string name = friends.ContainsKey(from) ? friends[from] : from;
						entries.Add("{\"id\":" + Quote(requestID) + ",\"message\":\"I sent you some chips!\",\"action_type\":\"send\",\"created_time\":" + Quote(DateTime.UtcNow.ToString("s")) + ",\"from\":{\"id\":" + Quote(from) + ",\"name\":" + Quote(name) + "},\"to\":{\"id\":" + Quote(UserID) + ",\"name\":" + Quote(UserName) + "},\"object\":{\"id\":\"0\",\"title\":\"Chips\",\"data\":{\"cms_id\":1}}}");
					}
				}
				result.RawResult = "{\"data\":[" + string.Join(",", entries.ToArray()) + "]}";
			}
			else if (path.Length == 2 && path[1] == "picture")
			{
				result.Texture = new Texture2D(IntArg(args, "width"), IntArg(args, "height"));
				result.RawResult = string.Empty;
			}
			else
			{
				SetError(result, 2500, "Unknown path components: /" + string.Join("/", path, 1, path.Length - 1));
			}

			Answer(callback, result);
		}

		/// <summary>
		/// A request to friends of the local user is sent at once, with a new request ID; with no
		/// such friend to send to, the request dialog closes with nothing sent.
		/// </summary>
		public static void AppRequest(string message, OGActionType actionType, string objectId, IEnumerable<string> to, string data = "", string title = "", FacebookDelegate<IAppRequestResult> callback = null)
		{
			CheckInit();
			Debug.Log("[FB] AppRequest " + actionType + " " + objectId + " \"" + title + "\": " + message);
			List<string> recipients = new List<string>(to ?? new string[0]);
			if (recipients.Count == 0 || !recipients.TrueForAll(Friends().ContainsKey))
			{
				Answer(callback, new FacebookResult { RawResult = "{\"cancelled\":true}" });
				return;
			}
			string request = (9000000 + sz_NextRequestID++).ToString();
			Answer(callback, new FacebookResult { RawResult = "{\"request\":" + Quote(request) + ",\"to\":" + Quote(string.Join(",", recipients.ToArray())) + "}" });
		}

		/// <summary>
		/// This friend-selector form opens no dialog and always reports cancelled, unlike the real
		/// SDK, which lets the user pick the friends to send to.
		/// </summary>
		public static void AppRequest(string message, IEnumerable<string> to = null, IEnumerable<object> filters = null, IEnumerable<string> excludeIds = null, int? maxRecipients = null, string data = "", string title = "", FacebookDelegate<IAppRequestResult> callback = null)
		{
			CheckInit();
			Debug.Log("[FB] AppRequest \"" + title + "\": " + message);
			Answer(callback, new FacebookResult { RawResult = "{\"cancelled\":true}" });
		}

		/// <summary>
		/// The app was not opened from a link: the URL is empty.
		/// </summary>
		public static void GetAppLink(FacebookDelegate<IAppLinkResult> callback)
		{
			CheckInit();
			Answer(callback, new FacebookResult { RawResult = "{\"url\":\"\"}", Url = string.Empty });
		}

		public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
		{
			// Events only reach the Unity log here; the real SDK sends them to Facebook's app
			// analytics.
			CheckInit();
			StringBuilder line = new StringBuilder("[FB] LogAppEvent " + logEvent);
			if (valueToSum.HasValue)
			{
				line.Append(" value " + valueToSum.Value);
			}
			if (parameters != null)
			{
				foreach (KeyValuePair<string, object> parameter in parameters)
				{
					line.Append(" " + parameter.Key + "=" + parameter.Value);
				}
			}
			Debug.Log(line.ToString());
		}

		private static void CheckInit()
		{
			if (!sz_IsInitialized)
			{
				throw new InvalidOperationException("Facebook object is not yet loaded.  Did you call FB.Init()?");
			}
		}

		private static void Answer<T>(FacebookDelegate<T> _callback, FacebookResult _result) where T : class, IResult
		{
			if (_callback != null)
			{
				_callback(_result as T);
			}
		}

		private static void SetError(FacebookResult _result, int _code, string _message)
		{
			_result.Error = _message;
			_result.RawResult = "{\"error\":{\"message\":" + Quote(_message) + ",\"code\":" + _code + "}}";
		}

		private static string UserJson(string _fields)
		{
			string name = UserName;
			int space = name.IndexOf(' ');
			List<string> members = new List<string>();
			foreach (string field in _fields.Split(','))
			{
				switch (field.Trim())
				{
				case "id":
					members.Add("\"id\":" + Quote(UserID));
					break;
				case "name":
					members.Add("\"name\":" + Quote(name));
					break;
				case "first_name":
					members.Add("\"first_name\":" + Quote(space < 0 ? name : name.Substring(0, space)));
					break;
				case "last_name":
					members.Add("\"last_name\":" + Quote(space < 0 ? string.Empty : name.Substring(space + 1)));
					break;
				case "email":
					if (sz_GrantedPermissions.Contains("email"))
					{
						members.Add("\"email\":" + Quote(UserEmail));
					}
					break;
				case "token_for_business":
					members.Add("\"token_for_business\":" + Quote("tfb_" + UserID));
					break;
				case "picture":
					members.Add("\"picture\":{\"data\":{\"is_silhouette\":true,\"url\":\"\"}}");
					break;
				}
			}
			return "{" + string.Join(",", members.ToArray()) + "}";
		}

		private static Dictionary<string, string> ParseQuery(string _query)
		{
			Dictionary<string, string> args = new Dictionary<string, string>();
			foreach (string pair in _query.Split('&'))
			{
				int equals = pair.IndexOf('=');
				if (equals > 0)
				{
					args[pair.Substring(0, equals)] = Uri.UnescapeDataString(pair.Substring(equals + 1));
				}
			}
			return args;
		}

		private static int IntArg(Dictionary<string, string> _args, string _name)
		{
			int value;
			return _args.ContainsKey(_name) && int.TryParse(_args[_name], out value) && value > 0 ? value : DEFAULT_PICTURE_SIZE;
		}

		private static string Quote(string _text)
		{
			StringBuilder quoted = new StringBuilder("\"");
			foreach (char c in _text)
			{
				if (c == '"' || c == '\\')
				{
					quoted.Append('\\').Append(c);
				}
				else if (c < ' ')
				{
					quoted.Append("\\u" + ((int)c).ToString("x4"));
				}
				else
				{
					quoted.Append(c);
				}
			}
			return quoted.Append('"').ToString();
		}

		/// <summary>
		/// The local user's friends who play, by ID.
		/// </summary>
		private static Dictionary<string, string> Friends()
		{
			Dictionary<string, string> friends = new Dictionary<string, string>();
			foreach (string entry in Setting("LOTTO_FB_FRIENDS", string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
			{
				int colon = entry.IndexOf(':');
				friends[(colon < 0 ? entry : entry.Substring(0, colon)).Trim()] = colon < 0 ? string.Empty : entry.Substring(colon + 1).Trim();
			}
			return friends;
		}

		private static string Setting(string _name, string _default)
		{
			string value = Environment.GetEnvironmentVariable(_name);
			return string.IsNullOrEmpty(value) ? _default : value;
		}
	}
}

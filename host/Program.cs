// The start: does Unity's part for the game (the start scene and the frame loop) and applies the steps given.
using System;
using System.Collections.Generic;
using System.Linq;
using Altetia.Content;
using DRAVAVAN.Lotto;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

namespace LottoHost
{
	/// <summary>
	/// LottoHost.exe --server URL [--data DIR] [--screen WxH] [STEP...]
	/// The settings become the engine's settings (LOTTO_DATA, LOTTO_SCREEN) and the start scene's
	/// fields (AppContent.Environment). The steps run in order: wait:SECONDS runs the frames of
	/// that many seconds, tap:OBJECT_NAME taps an active object, swipe:OBJECT_NAME swipes down on
	/// it, type:OBJECT_NAME=TEXT types into
	/// the input field on an active object, back presses the device's back button, screen prints the
	/// shown screens and their texts.
	/// </summary>
	public static class Program
	{
		private const float CAMERA_Z = -100f;
		private const float SWIPE_PIXELS = 200f;

		public static int Main(string[] _args)
		{
			string server = null;
			List<string> steps = new List<string>();
			for (int i = 0; i < _args.Length; i++)
			{
				string setting = i + 1 < _args.Length ? _args[i + 1] : null;
				if (_args[i] == "--server")
				{
					server = setting;
				}
				else if (_args[i] == "--data" || _args[i] == "--screen")
				{
					Environment.SetEnvironmentVariable(_args[i] == "--data" ? "LOTTO_DATA" : "LOTTO_SCREEN", setting);
				}
				else
				{
					steps.Add(_args[i]);
					continue;
				}
				i++;
			}
			if (string.IsNullOrEmpty(server))
			{
				Console.Error.WriteLine("usage: LottoHost.exe --server URL [--data DIR] [--screen WxH] [wait:SECONDS | tap:OBJECT_NAME | swipe:OBJECT_NAME | type:OBJECT_NAME=TEXT | back | screen]...");
				return 2;
			}

			LoadStartScene(server);
			foreach (string step in steps)
			{
				Console.WriteLine("[HOST] " + step);
				try
				{
					Apply(step);
				}
				catch (Exception e)
				{
					Console.Error.WriteLine("[HOST] step " + step + " failed: " + e.Message);
					return 1;
				}
				if (StandInPlayer.QuitRequested)
				{
					break;
				}
			}
			return 0;
		}

		/// <summary>
		/// The start scene: the UGUI and TK2D cameras, the event system and the root object with
		/// AppContent, whose fields are set before it wakes, as the scene file sets them.
		/// </summary>
		private static void LoadStartScene(string _server)
		{
			GameObject uguiCamera = new GameObject("Camera2DUGUI");
			uguiCamera.transform.position = new Vector3(0f, 0f, CAMERA_Z);
			Camera camera = uguiCamera.AddComponent<Camera>();

			GameObject tk2dCameraObject = new GameObject("Camera2DTK2D");
			tk2dCameraObject.transform.position = new Vector3(0f, 0f, CAMERA_Z);
			tk2dCameraObject.AddComponent<Camera>();
			tk2dCamera tk2dCamera = tk2dCameraObject.AddComponent<tk2dCamera>();

			GameObject eventSystem = new GameObject("EventSystem");
			eventSystem.AddComponent<EventSystem>();

			GameObject root = new GameObject("AppContent");
			root.SetActive(false);
			AppContent app = root.AddComponent<AppContent>();
			app.Camera2DUGUI = camera;
			app.Camera2DTK2D = tk2dCamera;
			app.Environment = _server;
			app.KeepAliveGameObjects = new[] { uguiCamera, tk2dCameraObject, eventSystem };
			root.SetActive(true);
		}

		private static void Apply(string _step)
		{
			int colon = _step.IndexOf(':');
			string verb = colon < 0 ? _step : _step.Substring(0, colon);
			string argument = colon < 0 ? string.Empty : _step.Substring(colon + 1);
			switch (verb)
			{
				case "wait":
					StandInPlayer.RunFor(float.Parse(argument, System.Globalization.CultureInfo.InvariantCulture));
					break;
				case "tap":
					StandInPlayer.Tap(FindActive(argument));
					break;
				case "swipe":
					StandInPlayer.Swipe(FindActive(argument), new Vector2(0f, -SWIPE_PIXELS));
					break;
				case "type":
					int equals = Math.Max(0, argument.IndexOf('='));
					TMP_InputField field = FindActive(argument.Substring(0, equals)).GetComponent<TMP_InputField>();
					if (field == null)
					{
						throw new ArgumentException("no input field on " + argument.Substring(0, equals));
					}
					field.ActivateInputField();
					field.text = argument.Substring(equals + 1);
					field.DeactivateInputField();
					break;
				case "back":
					StandInPlayer.PressKey(KeyCode.Escape);
					break;
				case "screen":
					PrintScreen();
					break;
				default:
					throw new ArgumentException("unknown step");
			}
		}

		private static GameObject FindActive(string _name)
		{
			GameObject target = GameObject.Find(_name);
			if (target == null)
			{
				throw new ArgumentException("no active object named " + _name);
			}
			return target;
		}

		/// <summary>
		/// Each content group showing a screen, the screen, and the texts of its active labels.
		/// </summary>
		private static void PrintScreen()
		{
			Console.WriteLine("[SCREEN] ----");
			foreach (ContentGroup group in UnityEngine.Object.FindObjectsOfType<ContentGroup>().OrderBy(_g => _g.GroupDataVO.ID))
			{
				foreach (Transform child in group.transform)
				{
					AbstractContent content = child.GetComponent<AbstractContent>();
					if (content == null || !child.gameObject.activeInHierarchy)
					{
						continue;
					}
					Console.WriteLine("[SCREEN] " + group.GroupDataVO.ID + ": " + content.GetType().Name);
					IEnumerable<KeyValuePair<string, string>> texts = content.GetComponentsInChildren<TMP_Text>().Select(_t => new KeyValuePair<string, string>(_t.name, _t.text))
						.Concat(content.GetComponentsInChildren<tk2dTextMesh>().Select(_t => new KeyValuePair<string, string>(_t.name, _t.text)));
					foreach (KeyValuePair<string, string> text in texts.Where(_t => !string.IsNullOrEmpty(_t.Value)))
					{
						Console.WriteLine("[SCREEN]     " + text.Key + ": " + text.Value.Replace("\n", " / "));
					}
				}
			}
			Console.WriteLine("[SCREEN] ----");
		}
	}
}

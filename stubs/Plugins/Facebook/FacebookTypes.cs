// Stand-in for the Facebook SDK for Unity's result interfaces, delegates and enums.
using UnityEngine;

namespace Facebook.Unity
{
	public delegate void FacebookDelegate<T>(T _result) where T : IResult;

	public delegate void InitDelegate();

	public delegate void HideUnityDelegate(bool _isUnityShown);

	public enum HttpMethod
	{
		GET,
		DELETE
	}

	public enum OGActionType
	{
		SEND
	}

	/// <summary>
	/// Error is null on success; RawResult is the reply text.
	/// </summary>
	public interface IResult
	{
		string Error { get; }

		string RawResult { get; }
	}

	public interface IGraphResult : IResult
	{
		Texture2D Texture { get; }
	}

	public interface ILoginResult : IResult
	{
	}

	public interface IAppRequestResult : IResult
	{
	}

	public interface IAppLinkResult : IResult
	{
		string Url { get; }
	}

	internal class FacebookResult : IGraphResult, ILoginResult, IAppRequestResult, IAppLinkResult
	{
		public string Error { get; set; }

		public string RawResult { get; set; }

		public Texture2D Texture { get; set; }

		public string Url { get; set; }
	}
}

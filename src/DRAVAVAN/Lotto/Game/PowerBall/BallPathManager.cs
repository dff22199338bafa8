using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace DRAVAVAN.Lotto.Game.PowerBall
{
	/// <summary>
	/// A class that handles and manage the ball path data. 
	/// </summary>
	public partial class BallPathManager
	{
		/// <summary>
		/// The recorded paths, one per cup, in the design size of BallPathAnimator.
		/// </summary>
		private const string BALL_PATHS_RESOURCE = "PowerBall/BallPaths";

		// The ball path collection.
		private readonly List<BallPathVO> Paths;

		public BallPathManager()
		{
			Paths = JsonConvert.DeserializeObject<List<BallPathVO>>(Resources.Load<TextAsset>(BALL_PATHS_RESOURCE).text);
		}
	}
}

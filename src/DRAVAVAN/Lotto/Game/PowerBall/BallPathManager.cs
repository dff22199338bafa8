using System.Collections.Generic;
using UnityEngine;

namespace DRAVAVAN.Lotto.Game.PowerBall
{
	/// <summary>
	/// A class that handles and manage the ball path data. 
	/// </summary>
	public partial class BallPathManager
	{
		// The ball path collection.
		private readonly List<BallPathVO> Paths;
	}
}

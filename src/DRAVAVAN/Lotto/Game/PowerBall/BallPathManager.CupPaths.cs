/*
 * Finds the stored ball path, with its launch power and node list, for a given cup index.
 */
using System.Collections.Generic;

namespace DRAVAVAN.Lotto.Game.PowerBall
{
	public partial class BallPathManager
	{
		public BallPathVO GetPathForCupIndex(int cupIndex)
		{
			// If several paths share a cup index, the first match wins.
			return Paths.Find(path => path.CupIndex == cupIndex);
		}
	}

	public class BallPathVO
	{
		public int CupIndex;
		public float LaunchPower;
		public List<BallPathNodeVO> Path;
	}
}

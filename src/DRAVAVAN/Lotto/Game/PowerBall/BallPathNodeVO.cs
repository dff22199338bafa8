namespace DRAVAVAN.Lotto.Game.PowerBall
{
    /// <summary>
    /// Value object holding the data for each of the points in the non-physics based path 
    /// each ball takes to go into the TUBE
    /// </summary>
    public struct BallPathNodeVO
    {
        /// <summary>
        /// Each node gives a position plus rotation; the path is followed node by node rather than
        /// simulated with physics.
        /// </summary>
        public float X;
        public float Y;
        public float Angle;
    }
}

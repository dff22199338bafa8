using System.Collections.Generic;

using Altetia.Data;

namespace DRAVAVAN.Lotto.Data
{
    /// <summary>
    /// Level definition: id, name, XP threshold and the rewards granted on reaching it.
    /// </summary>
    public class LevelVO : KAbstractDataVO
    {
        /// <summary>
        /// The ID
        /// </summary>
        public string ID;

        /// <summary>
        /// The display name for the level
        /// </summary>
        public string Name;

        /// <summary>
        /// The required XP to reach this Level
        /// </summary>
        public long RequiredXP;

        /// <summary>
        /// The rewards the user receives upon achieving this level
        /// </summary>
        public List<RewardVO> Rewards;

        #region Constructors
        public LevelVO()
        {
        }
        #endregion

        public override void DeserializeProperties()
        {
            ID = Serialization.DeserializeElement<string>("id");
            Name = Serialization.DeserializeElement<string>("name");
            RequiredXP = Serialization.DeserializeElement<long>("requiredXp");
            Rewards = Serialization.DeserializeListVO<RewardVO>("rewards");
        }
    }
}

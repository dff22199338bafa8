namespace DRAVAVAN.Lotto.Data
{
    /// <summary>
    /// RewardVO.Type values under the names the prize modals use; coins are the game's chips.
    /// </summary>
    public static class RewardEnum
    {
        public const int COINS = RewardTypeConstants.REWARD_TYPE_CHIPS;
    }
}

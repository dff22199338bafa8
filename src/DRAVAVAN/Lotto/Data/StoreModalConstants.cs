namespace DRAVAVAN.Lotto.Data
{
    public static class StoreModalConstants
    {
        /// <summary>
        /// Store pages by what they show. The chips page holds the incentivized (free chips)
        /// offers, since nothing is sold.
        /// </summary>
        public static class PageID
        {
            public const StoreModalDataVO.StorePage INCENTIVIZED = StoreModalDataVO.StorePage.CHIPS;
        }
    }
}

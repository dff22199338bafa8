namespace DRAVAVAN.Lotto.Data
{
    /// <summary>
    /// The account a user signed in with, stored as its ServerConstants user type in UserType.
    /// </summary>
    public enum DRAVAVANUserType
    {
        UUID = ServerConstants.USER_TYPE_GUEST,
        P11 = ServerConstants.USER_TYPE_GOLD,
        FACEBOOK = ServerConstants.USER_TYPE_FB_ONLY
    }

    /// <summary>
    /// User types under the names the HUD cells compare with.
    /// </summary>
    public static class UserType
    {
        public const int USER_TYPE_FACEBOOK_LINKED = ServerConstants.USER_TYPE_FB_ONLY;
    }

    /// <summary>
    /// User types as the promo server reports the player: a guest is not recognised.
    /// </summary>
    public static class LottoUserType
    {
        public const int UnrecognizedPlayer = ServerConstants.USER_TYPE_GUEST;
    }
}

namespace CNBGame
{
    /// <summary>
    /// Notification names; each is also the name of the method that observes it.
    /// </summary>
    public class CNBGameNotificationConst
    {
        public const string OnMapSkinChange = "OnMapSkinChange";
        public const string OnCannonSkinChange = "OnCannonSkinChange";
        public const string OnUserPackageShowStateChange = "OnUserPackageShowStateChange";
        public const string OnUserPackageColorChange = "OnUserPackageColorChange";
    }
}
